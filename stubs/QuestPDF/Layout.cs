// Stand-in for the QuestPDF library (not served here): the layout engine behind Fluent.cs.
// Written from the callers in src/FenneLor/Reports/Helpers only. Plain layout: every element
// reports its height for a given width (and its natural width for rows' auto items and
// alignment), then draws itself into a rectangle with PDFsharp. The page content is split into
// pages between table rows (or column items), repeating the table header on every page; page
// numbers are filled in once the page count is known.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    internal sealed class RenderContext
    {
        public XGraphics Graphics;
        public TextStyle DefaultStyle;
        public int PageNumber;
        public int TotalPages;

        private readonly Dictionary<string, XFont> _fonts = new Dictionary<string, XFont>();

        public XFont Font(float size, bool bold, bool italic)
        {
            string key = size.ToString(CultureInfo.InvariantCulture) + (bold ? "b" : "") + (italic ? "i" : "");
            if (!_fonts.TryGetValue(key, out XFont font))
            {
                var style = bold && italic ? XFontStyleEx.BoldItalic
                    : bold ? XFontStyleEx.Bold
                    : italic ? XFontStyleEx.Italic
                    : XFontStyleEx.Regular;
                font = new XFont("Arial", size, style);
                _fonts[key] = font;
            }
            return font;
        }

        public static XColor Color(string color)
        {
            // "#RRGGBB" or "#AARRGGBB".
            string hex = (color ?? "#000000").TrimStart('#');
            uint value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length <= 6) value |= 0xFF000000;
            return XColor.FromArgb((int)(value >> 24), (int)((value >> 16) & 0xFF), (int)((value >> 8) & 0xFF), (int)(value & 0xFF));
        }

        public void Fill(string color, float x, float y, float width, float height)
        {
            if (width > 0 && height > 0)
                Graphics.DrawRectangle(new XSolidBrush(Color(color)), x, y, width, height);
        }
    }

    internal abstract class Element
    {
        public abstract float Height(RenderContext context, float width);

        /// <summary>The width the element takes when nothing limits it.</summary>
        public abstract float NaturalWidth(RenderContext context);

        public abstract void Draw(RenderContext context, float x, float y, float width, float height);
    }

    /// <summary>A container: holds at most one element (none draws nothing).</summary>
    internal sealed class Slot : Element, ITableCellContainer
    {
        public Element Child;
        public Element Owner;
        public int ColumnSpan = 1;

        /// <summary>
        /// Filling a slot that already holds content throws InvalidOperationException in this stub,
        /// whereas QuestPDF rejects a second child of a single-child container with its own
        /// DocumentComposeException.
        /// </summary>
        public T Set<T>(T element) where T : Element
        {
            if (Child != null)
                throw new InvalidOperationException("The container already has content.");
            Child = element;
            return element;
        }

        public override float Height(RenderContext context, float width) =>
            Child == null ? 0 : Child.Height(context, width);

        public override float NaturalWidth(RenderContext context) =>
            Child == null ? 0 : Child.NaturalWidth(context);

        public override void Draw(RenderContext context, float x, float y, float width, float height) =>
            Child?.Draw(context, x, y, width, height);
    }

    internal abstract class Decoration : Element
    {
        public readonly Slot Inner;

        protected Decoration() => Inner = new Slot { Owner = this };
    }

    internal sealed class BackgroundElement : Decoration
    {
        public string Color;

        public override float Height(RenderContext context, float width) => Inner.Height(context, width);
        public override float NaturalWidth(RenderContext context) => Inner.NaturalWidth(context);

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            context.Fill(Color, x, y, width, height);
            Inner.Draw(context, x, y, width, height);
        }
    }

    internal sealed class PaddingElement : Decoration
    {
        public float Left, Top, Right, Bottom;

        public override float Height(RenderContext context, float width) =>
            Top + Bottom + Inner.Height(context, Math.Max(0, width - Left - Right));

        public override float NaturalWidth(RenderContext context) => Left + Right + Inner.NaturalWidth(context);

        public override void Draw(RenderContext context, float x, float y, float width, float height) =>
            Inner.Draw(context, x + Left, y + Top, Math.Max(0, width - Left - Right), Math.Max(0, height - Top - Bottom));
    }

    /// <summary>Places its content at its natural width (and height) within the space given.</summary>
    internal sealed class AlignElement : Decoration
    {
        // 0 left/top, 0.5 centre/middle, 1 right/bottom; null takes the whole width/height.
        public float? Horizontal, Vertical;

        private float InnerWidth(RenderContext context, float width) =>
            Horizontal.HasValue ? Math.Min(Inner.NaturalWidth(context), width) : width;

        public override float Height(RenderContext context, float width) => Inner.Height(context, InnerWidth(context, width));
        public override float NaturalWidth(RenderContext context) => Inner.NaturalWidth(context);

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            float innerWidth = InnerWidth(context, width);
            float innerHeight = Vertical.HasValue ? Math.Min(Inner.Height(context, innerWidth), height) : height;
            Inner.Draw(context,
                x + (width - innerWidth) * (Horizontal ?? 0),
                y + (height - innerHeight) * (Vertical ?? 0),
                innerWidth, innerHeight);
        }
    }

    /// <summary>Lines drawn along the edges, over the content; they take no space.</summary>
    internal sealed class BorderElement : Decoration
    {
        public float Left, Top, Right, Bottom;
        public string Color = "#000000";

        public override float Height(RenderContext context, float width) => Inner.Height(context, width);
        public override float NaturalWidth(RenderContext context) => Inner.NaturalWidth(context);

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            Inner.Draw(context, x, y, width, height);
            context.Fill(Color, x, y, width, Top);
            context.Fill(Color, x, y + height - Bottom, width, Bottom);
            context.Fill(Color, x, y, Left, height);
            context.Fill(Color, x + width - Right, y, Right, height);
        }
    }

    internal sealed class LineElement : Element
    {
        public float Thickness;
        public string Color = "#000000";

        public override float Height(RenderContext context, float width) => Thickness;
        public override float NaturalWidth(RenderContext context) => 0;

        public override void Draw(RenderContext context, float x, float y, float width, float height) =>
            context.Fill(Color, x, y, width, Thickness);
    }

    internal enum TextSpanKind
    {
        Plain,
        PageNumber,
        TotalPages
    }

    internal sealed class TextSpan
    {
        public string Text;
        public TextSpanKind Kind;
        public float? Size;
        public bool Bold;
        public bool Italic;
        public string Color;
    }

    /// <summary>Spans of text, wrapped at spaces into lines that fit the width.</summary>
    internal sealed class TextElement : Element
    {
        private static readonly Regex Tokens = new Regex(@"\r?\n|[^\S\r\n]+|\S+");

        private readonly List<TextSpan> _spans = new List<TextSpan>();

        private sealed class Run
        {
            public string Text;
            public XFont Font;
            public string Color;
            public float X;
        }

        private sealed class Line
        {
            public readonly List<Run> Runs = new List<Run>();
            public float Width;
            public float Ascent;
            public float Height;
        }

        public TextSpanDescriptor AddSpan(string text, TextSpanKind kind)
        {
            var span = new TextSpan { Text = text ?? "", Kind = kind };
            _spans.Add(span);
            return new TextSpanDescriptor(span);
        }

        private XFont FontOf(RenderContext context, TextSpan span) =>
            context.Font(span.Size ?? context.DefaultStyle.Size ?? 12f, span.Bold, span.Italic);

        private static string TextOf(RenderContext context, TextSpan span)
        {
            switch (span.Kind)
            {
                case TextSpanKind.PageNumber: return context.PageNumber.ToString(CultureInfo.InvariantCulture);
                case TextSpanKind.TotalPages: return context.TotalPages.ToString(CultureInfo.InvariantCulture);
                default: return span.Text;
            }
        }

        private static Line NewLine(XFont font)
        {
            var line = new Line();
            Grow(line, font);
            return line;
        }

        private static void Grow(Line line, XFont font)
        {
            line.Ascent = Math.Max(line.Ascent, (float)(font.Size * font.Metrics.Ascent / font.Metrics.UnitsPerEm));
            line.Height = Math.Max(line.Height, (float)font.GetHeight());
        }

        private static void Append(Line line, string text, float textWidth, XFont font, string color)
        {
            var last = line.Runs.Count > 0 ? line.Runs[line.Runs.Count - 1] : null;
            if (last != null && last.Font == font && last.Color == color)
                last.Text += text;
            else
                line.Runs.Add(new Run { Text = text, Font = font, Color = color, X = line.Width });
            line.Width += textWidth;
            Grow(line, font);
        }

        private List<Line> Layout(RenderContext context, float width)
        {
            var lines = new List<Line>();
            var current = NewLine(_spans.Count > 0 ? FontOf(context, _spans[0]) : context.Font(12f, false, false));
            foreach (var span in _spans)
            {
                XFont font = FontOf(context, span);
                string color = span.Color ?? "#000000";
                foreach (Match token in Tokens.Matches(TextOf(context, span)))
                {
                    string text = token.Value;
                    if (text[text.Length - 1] == '\n')
                    {
                        lines.Add(current);
                        current = NewLine(font);
                        continue;
                    }
                    float textWidth = Measure(context, text, font);
                    bool space = char.IsWhiteSpace(text[0]);
                    if (current.Runs.Count > 0 && current.Width + textWidth > width)
                    {
                        lines.Add(current);
                        current = NewLine(font);
                        if (space) continue;
                    }
                    // A word longer than the whole line is cut where the line is full.
                    while (!space && textWidth > width && text.Length > 1)
                    {
                        int take = 1;
                        while (take < text.Length - 1 && Measure(context, text.Substring(0, take + 1), font) <= width)
                            take++;
                        Append(current, text.Substring(0, take), Measure(context, text.Substring(0, take), font), font, color);
                        lines.Add(current);
                        current = NewLine(font);
                        text = text.Substring(take);
                        textWidth = Measure(context, text, font);
                    }
                    Append(current, text, textWidth, font, color);
                }
            }
            lines.Add(current);
            return lines;
        }

        private static float Measure(RenderContext context, string text, XFont font) =>
            (float)context.Graphics.MeasureString(text, font).Width;

        public override float Height(RenderContext context, float width)
        {
            float height = 0;
            foreach (var line in Layout(context, width)) height += line.Height;
            return height;
        }

        public override float NaturalWidth(RenderContext context)
        {
            float width = 0;
            foreach (var line in Layout(context, float.PositiveInfinity)) width = Math.Max(width, line.Width);
            // A hair more, so the same text measured again fits on one line.
            return width + 0.01f;
        }

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            float top = y;
            foreach (var line in Layout(context, width))
            {
                foreach (var run in line.Runs)
                    context.Graphics.DrawString(run.Text, run.Font, new XSolidBrush(RenderContext.Color(run.Color)),
                        x + run.X, top + line.Ascent);
                top += line.Height;
            }
        }
    }

    internal sealed class ColumnElement : Element
    {
        public readonly List<Slot> Items = new List<Slot>();
        public float Spacing;

        public override float Height(RenderContext context, float width)
        {
            float height = 0;
            foreach (var item in Items) height += item.Height(context, width);
            return height + Spacing * Math.Max(0, Items.Count - 1);
        }

        public override float NaturalWidth(RenderContext context)
        {
            float width = 0;
            foreach (var item in Items) width = Math.Max(width, item.NaturalWidth(context));
            return width;
        }

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            foreach (var item in Items)
            {
                float itemHeight = item.Height(context, width);
                item.Draw(context, x, y, width, itemHeight);
                y += itemHeight + Spacing;
            }
        }
    }

    internal enum RowItemKind
    {
        Relative,
        Constant,
        Auto
    }

    internal sealed class RowElement : Element
    {
        private readonly List<(RowItemKind Kind, float Size, Slot Slot)> _items = new List<(RowItemKind, float, Slot)>();

        public IContainer Add(RowItemKind kind, float size)
        {
            var slot = new Slot { Owner = this };
            _items.Add((kind, size, slot));
            return slot;
        }

        /// <summary>Constant items take their size, auto items their natural width, relative items share the rest.</summary>
        private float[] Widths(RenderContext context, float width)
        {
            var widths = new float[_items.Count];
            float used = 0, weights = 0;
            for (int i = 0; i < _items.Count; i++)
            {
                if (_items[i].Kind == RowItemKind.Constant) widths[i] = _items[i].Size;
                else if (_items[i].Kind == RowItemKind.Auto) widths[i] = _items[i].Slot.NaturalWidth(context);
                else weights += _items[i].Size;
                used += widths[i];
            }
            float rest = Math.Max(0, width - used);
            for (int i = 0; i < _items.Count; i++)
                if (_items[i].Kind == RowItemKind.Relative && weights > 0)
                    widths[i] = rest * _items[i].Size / weights;
            return widths;
        }

        public override float Height(RenderContext context, float width)
        {
            float[] widths = Widths(context, width);
            float height = 0;
            for (int i = 0; i < _items.Count; i++) height = Math.Max(height, _items[i].Slot.Height(context, widths[i]));
            return height;
        }

        public override float NaturalWidth(RenderContext context)
        {
            float width = 0;
            foreach (var item in _items)
                width += item.Kind == RowItemKind.Constant ? item.Size : item.Slot.NaturalWidth(context);
            return width;
        }

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            float[] widths = Widths(context, width);
            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].Slot.Draw(context, x, y, widths[i], height);
                x += widths[i];
            }
        }
    }

    internal sealed class TableColumn
    {
        public readonly float Constant;
        public readonly float Relative;

        public TableColumn(float constant, float relative)
        {
            Constant = constant;
            Relative = relative;
        }
    }

    internal sealed class TableElement : Element
    {
        public readonly List<TableColumn> Columns = new List<TableColumn>();
        public readonly List<Slot> HeaderCells = new List<Slot>();
        public readonly List<Slot> BodyCells = new List<Slot>();

        public ITableCellContainer AddCell(List<Slot> cells)
        {
            var slot = new Slot { Owner = this };
            cells.Add(slot);
            return slot;
        }

        public float[] ColumnWidths(float width)
        {
            float constant = 0, relative = 0;
            foreach (var column in Columns)
            {
                constant += column.Constant;
                relative += column.Relative;
            }
            float rest = Math.Max(0, width - constant);
            var widths = new float[Columns.Count];
            for (int i = 0; i < widths.Length; i++)
                widths[i] = Columns[i].Constant + (relative > 0 ? rest * Columns[i].Relative / relative : 0);
            return widths;
        }

        /// <summary>Cells fill the columns left to right; a row ends when its columns are used up.</summary>
        public List<Element> Rows(List<Slot> cells)
        {
            var rows = new List<Element>();
            int columns = Math.Max(1, Columns.Count);
            var row = new TableRow(this);
            int used = 0;
            foreach (var cell in cells)
            {
                int span = Math.Min(cell.ColumnSpan, columns);
                if (used + span > columns)
                {
                    rows.Add(row);
                    row = new TableRow(this);
                    used = 0;
                }
                row.Cells.Add((used, span, cell));
                used += span;
                if (used == columns)
                {
                    rows.Add(row);
                    row = new TableRow(this);
                    used = 0;
                }
            }
            if (row.Cells.Count > 0) rows.Add(row);
            return rows;
        }

        private IEnumerable<Element> AllRows()
        {
            foreach (var row in Rows(HeaderCells)) yield return row;
            foreach (var row in Rows(BodyCells)) yield return row;
        }

        public override float Height(RenderContext context, float width)
        {
            float height = 0;
            foreach (var row in AllRows()) height += row.Height(context, width);
            return height;
        }

        public override float NaturalWidth(RenderContext context) => float.PositiveInfinity;

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            foreach (var row in AllRows())
            {
                float rowHeight = row.Height(context, width);
                row.Draw(context, x, y, width, rowHeight);
                y += rowHeight;
            }
        }
    }

    /// <summary>One row of a table: its cells share the row's height.</summary>
    internal sealed class TableRow : Element
    {
        private readonly TableElement _table;
        public readonly List<(int Column, int Span, Slot Cell)> Cells = new List<(int, int, Slot)>();

        public TableRow(TableElement table) => _table = table;

        private static float Sum(float[] widths, int from, int count)
        {
            float sum = 0;
            for (int i = from; i < from + count && i < widths.Length; i++) sum += widths[i];
            return sum;
        }

        public override float Height(RenderContext context, float width)
        {
            float[] widths = _table.ColumnWidths(width);
            float height = 0;
            foreach (var (column, span, cell) in Cells)
                height = Math.Max(height, cell.Height(context, Sum(widths, column, span)));
            return height;
        }

        public override float NaturalWidth(RenderContext context) => float.PositiveInfinity;

        public override void Draw(RenderContext context, float x, float y, float width, float height)
        {
            float[] widths = _table.ColumnWidths(width);
            foreach (var (column, span, cell) in Cells)
                cell.Draw(context, x + Sum(widths, 0, column), y, Sum(widths, column, span), height);
        }
    }

    internal static class DocumentRenderer
    {
        private sealed class PlannedPage
        {
            public PageDescriptor Descriptor;
            public float HeaderHeight;
            public float FooterHeight;
            public readonly List<(Element Element, float Top, float Height)> Blocks = new List<(Element, float, float)>();
        }

        public static void Render(IList<PageDescriptor> descriptors, string filePath)
        {
            var plan = new List<PlannedPage>();
            foreach (var descriptor in descriptors)
                Paginate(descriptor, plan);

            using (var document = new PdfDocument())
            {
                var context = new RenderContext { TotalPages = plan.Count };
                for (int i = 0; i < plan.Count; i++)
                {
                    var planned = plan[i];
                    var descriptor = planned.Descriptor;
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(descriptor.PageSize.Width);
                    page.Height = XUnit.FromPoint(descriptor.PageSize.Height);
                    using (var graphics = XGraphics.FromPdfPage(page))
                    {
                        context.Graphics = graphics;
                        context.DefaultStyle = descriptor.TextStyle;
                        context.PageNumber = i + 1;
                        float margin = descriptor.MarginPoints;
                        float width = descriptor.PageSize.Width - 2 * margin;
                        float contentTop = margin + planned.HeaderHeight;
                        descriptor.HeaderSlot.Draw(context, margin, margin, width, planned.HeaderHeight);
                        foreach (var (element, top, height) in planned.Blocks)
                            element.Draw(context, margin, contentTop + top, width, height);
                        descriptor.FooterSlot.Draw(context, margin,
                            descriptor.PageSize.Height - margin - planned.FooterHeight, width, planned.FooterHeight);
                    }
                }
                document.Save(filePath);
            }
        }

        /// <summary>
        /// Splits the page's content into pages: a table breaks between its rows and repeats its
        /// header rows on each page, a column breaks between its items, anything else stays whole.
        /// </summary>
        private static void Paginate(PageDescriptor descriptor, List<PlannedPage> plan)
        {
            // Only the top-level content is split here: a table, column or long text nested inside
            // another element (padding, a row, a background) is kept whole and runs past the page
            // bottom. QuestPDF breaks nested columns, tables and text across pages at any depth.
            var size = descriptor.PageSize;
            using (var graphics = XGraphics.CreateMeasureContext(new XSize(size.Width, size.Height),
                XGraphicsUnit.Point, XPageDirection.Downwards))
            {
                var context = new RenderContext { Graphics = graphics, DefaultStyle = descriptor.TextStyle, PageNumber = 1, TotalPages = 1 };
                float width = size.Width - 2 * descriptor.MarginPoints;
                // Header and footer are measured once for the whole descriptor, with page number 1
                // of 1, and every page reuses these heights; QuestPDF lays the header and footer
                // out again on each page.
                float headerHeight = descriptor.HeaderSlot.Height(context, width);
                float footerHeight = descriptor.FooterSlot.Height(context, width);
                float available = size.Height - 2 * descriptor.MarginPoints - headerHeight - footerHeight;

                var repeated = new List<Element>();
                var blocks = new List<Element>();
                float spacing = 0;
                var content = descriptor.ContentSlot.Child;
                if (content is TableElement table)
                {
                    repeated = table.Rows(table.HeaderCells);
                    blocks = table.Rows(table.BodyCells);
                }
                else if (content is ColumnElement column)
                {
                    blocks.AddRange(column.Items);
                    spacing = column.Spacing;
                }
                else if (content != null)
                {
                    blocks.Add(content);
                }

                PlannedPage page = null;
                float used = 0;
                bool hasBlocks = false;
                void StartPage()
                {
                    page = new PlannedPage { Descriptor = descriptor, HeaderHeight = headerHeight, FooterHeight = footerHeight };
                    plan.Add(page);
                    used = 0;
                    hasBlocks = false;
                    foreach (var row in repeated)
                    {
                        float rowHeight = row.Height(context, width);
                        page.Blocks.Add((row, used, rowHeight));
                        used += rowHeight;
                    }
                }

                StartPage();
                foreach (var block in blocks)
                {
                    float height = block.Height(context, width);
                    float gap = hasBlocks ? spacing : 0;
                    // A block taller than the whole space is still placed, alone on a fresh page,
                    // and draws over the footer and margin; QuestPDF instead stops with a
                    // DocumentLayoutException when content can never fit on a page.
                    if (hasBlocks && used + gap + height > available)
                    {
                        StartPage();
                        gap = 0;
                    }
                    page.Blocks.Add((block, used + gap, height));
                    used += gap + height;
                    hasBlocks = true;
                }
            }
        }
    }
}
