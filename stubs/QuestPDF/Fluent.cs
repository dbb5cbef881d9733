// Stand-in for the QuestPDF library (not served here): the fluent document API that
// src/FenneLor/Reports/Helpers/PdfReportGenerator.cs and VoucherPrintHelper.cs call. Written from
// those callers only. Each call builds an element of the layout tree in Layout.cs; GeneratePdf lays
// the tree out in pages and draws it with PDFsharp.
using System;
using System.Collections.Generic;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent
{
    public sealed class Document : IDocumentContainer
    {
        private readonly List<PageDescriptor> _pages = new List<PageDescriptor>();

        private Document()
        {
        }

        public static Document Create(Action<IDocumentContainer> handler)
        {
            var document = new Document();
            handler(document);
            return document;
        }

        void IDocumentContainer.Page(Action<PageDescriptor> handler)
        {
            var page = new PageDescriptor();
            handler(page);
            _pages.Add(page);
        }

        /// <summary>Lays out and writes the document to <paramref name="filePath"/>, replacing the file.</summary>
        public void GeneratePdf(string filePath)
        {
            DocumentRenderer.Render(_pages, filePath);
        }
    }

    public sealed class PageDescriptor
    {
        internal PageSize PageSize = Helpers.PageSizes.A4;
        internal float MarginPoints;
        internal TextStyle TextStyle = new TextStyle();
        internal readonly Slot HeaderSlot = new Slot();
        internal readonly Slot ContentSlot = new Slot();
        internal readonly Slot FooterSlot = new Slot();

        internal PageDescriptor()
        {
        }

        public void Size(PageSize pageSize) => PageSize = pageSize;

        /// <summary>
        /// This stub ignores the unit argument and always treats value as centimetres, so 1.5
        /// becomes about 42.5 points. QuestPDF converts from whichever Unit is passed.
        /// </summary>
        public void Margin(float value, Unit unit)
        {
            // Unit.Centimetre: 72 points to the inch, 2.54 cm to the inch.
            MarginPoints = value * 72f / 2.54f;
        }

        public void DefaultTextStyle(Func<TextStyle, TextStyle> handler) => TextStyle = handler(new TextStyle());

        public IContainer Header() => HeaderSlot;
        public IContainer Content() => ContentSlot;
        public IContainer Footer() => FooterSlot;
    }

    public sealed class ColumnDescriptor
    {
        internal readonly ColumnElement Element = new ColumnElement();

        internal ColumnDescriptor()
        {
        }

        public void Spacing(float value) => Element.Spacing = value;

        public IContainer Item()
        {
            var slot = new Slot { Owner = Element };
            Element.Items.Add(slot);
            return slot;
        }
    }

    public sealed class RowDescriptor
    {
        internal readonly RowElement Element = new RowElement();

        internal RowDescriptor()
        {
        }

        public IContainer RelativeItem(float size = 1) => Element.Add(RowItemKind.Relative, size);
        public IContainer ConstantItem(float size) => Element.Add(RowItemKind.Constant, size);
        public IContainer AutoItem() => Element.Add(RowItemKind.Auto, 0);
    }

    public sealed class TableDescriptor
    {
        internal readonly TableElement Element = new TableElement();

        internal TableDescriptor()
        {
        }

        public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler)
        {
            handler(new TableColumnsDefinitionDescriptor(Element));
        }

        public void Header(Action<TableCellDescriptor> handler)
        {
            handler(new TableCellDescriptor(Element, Element.HeaderCells));
        }

        public ITableCellContainer Cell() => Element.AddCell(Element.BodyCells);
    }

    public sealed class TableColumnsDefinitionDescriptor
    {
        private readonly TableElement _table;

        internal TableColumnsDefinitionDescriptor(TableElement table) => _table = table;

        public void ConstantColumn(float width) => _table.Columns.Add(new TableColumn(width, 0));
        public void RelativeColumn(float size = 1) => _table.Columns.Add(new TableColumn(0, size));
    }

    public sealed class TableCellDescriptor
    {
        private readonly TableElement _table;
        private readonly List<Slot> _cells;

        internal TableCellDescriptor(TableElement table, List<Slot> cells)
        {
            _table = table;
            _cells = cells;
        }

        public ITableCellContainer Cell() => _table.AddCell(_cells);
    }

    public sealed class TextDescriptor
    {
        internal readonly TextElement Element = new TextElement();

        internal TextDescriptor()
        {
        }

        public TextSpanDescriptor Span(string text) => Element.AddSpan(text, TextSpanKind.Plain);
        public TextSpanDescriptor CurrentPageNumber() => Element.AddSpan(null, TextSpanKind.PageNumber);
        public TextSpanDescriptor TotalPages() => Element.AddSpan(null, TextSpanKind.TotalPages);
    }

    public sealed class TextSpanDescriptor
    {
        private readonly TextSpan _span;

        internal TextSpanDescriptor(TextSpan span) => _span = span;

        public TextSpanDescriptor FontSize(float size)
        {
            _span.Size = size;
            return this;
        }

        public TextSpanDescriptor FontColor(string color)
        {
            _span.Color = color;
            return this;
        }

        public TextSpanDescriptor Bold()
        {
            _span.Bold = true;
            return this;
        }

        public TextSpanDescriptor Italic()
        {
            _span.Italic = true;
            return this;
        }
    }

    public sealed class LineDescriptor
    {
        private readonly LineElement _line;

        internal LineDescriptor(LineElement line) => _line = line;

        public LineDescriptor LineColor(string color)
        {
            _line.Color = color;
            return this;
        }
    }

    public static class ContainerExtensions
    {
        // Each decoration puts its element in the container and hands back the element's own
        // container, so the next call nests inside it.
        private static IContainer Wrap(IContainer container, Decoration element)
        {
            ((Slot)container).Set(element);
            return element.Inner;
        }

        public static IContainer Background(this IContainer container, string color) =>
            Wrap(container, new BackgroundElement { Color = color });

        public static IContainer Padding(this IContainer container, float value) =>
            Wrap(container, new PaddingElement { Left = value, Top = value, Right = value, Bottom = value });

        public static IContainer PaddingTop(this IContainer container, float value) =>
            Wrap(container, new PaddingElement { Top = value });

        public static IContainer PaddingBottom(this IContainer container, float value) =>
            Wrap(container, new PaddingElement { Bottom = value });

        public static IContainer AlignRight(this IContainer container) =>
            Wrap(container, new AlignElement { Horizontal = 1f });

        public static IContainer AlignCenter(this IContainer container) =>
            Wrap(container, new AlignElement { Horizontal = 0.5f });

        public static IContainer AlignMiddle(this IContainer container) =>
            Wrap(container, new AlignElement { Vertical = 0.5f });

        public static IContainer Border(this IContainer container, float value) =>
            Wrap(container, new BorderElement { Left = value, Top = value, Right = value, Bottom = value });

        public static IContainer BorderTop(this IContainer container, float value) =>
            Wrap(container, new BorderElement { Top = value });

        public static IContainer BorderBottom(this IContainer container, float value) =>
            Wrap(container, new BorderElement { Bottom = value });

        /// <summary>Colours the border set by the call just before.</summary>
        public static IContainer BorderColor(this IContainer container, string color)
        {
            // This stub throws unless the container came from a Border call. QuestPDF applies the
            // colour through its border element without this check.
            if (!(((Slot)container).Owner is BorderElement border))
                throw new InvalidOperationException("BorderColor must follow a Border call.");
            border.Color = color;
            return container;
        }

        public static ITableCellContainer ColumnSpan(this ITableCellContainer cell, uint columns)
        {
            ((Slot)cell).ColumnSpan = (int)Math.Max(1u, columns);
            return cell;
        }

        public static LineDescriptor LineHorizontal(this IContainer container, float thickness)
        {
            var line = ((Slot)container).Set(new LineElement { Thickness = thickness });
            return new LineDescriptor(line);
        }

        public static TextSpanDescriptor Text(this IContainer container, string text)
        {
            return ((Slot)container).Set(new TextElement()).AddSpan(text, TextSpanKind.Plain);
        }

        public static void Text(this IContainer container, Action<TextDescriptor> handler)
        {
            var descriptor = new TextDescriptor();
            handler(descriptor);
            ((Slot)container).Set(descriptor.Element);
        }

        public static void Column(this IContainer container, Action<ColumnDescriptor> handler)
        {
            var descriptor = new ColumnDescriptor();
            handler(descriptor);
            ((Slot)container).Set(descriptor.Element);
        }

        public static void Row(this IContainer container, Action<RowDescriptor> handler)
        {
            var descriptor = new RowDescriptor();
            handler(descriptor);
            ((Slot)container).Set(descriptor.Element);
        }

        public static void Table(this IContainer container, Action<TableDescriptor> handler)
        {
            var descriptor = new TableDescriptor();
            handler(descriptor);
            ((Slot)container).Set(descriptor.Element);
        }
    }
}
