// Stand-in for the QuestPDF library (not served here): the settings, infrastructure types and page
// sizes that src/FenneLor/Reports/Helpers/PdfReportGenerator.cs and VoucherPrintHelper.cs use.
// Written from those callers only; layout and drawing go through PDFsharp (see Fluent.cs, Layout.cs).
using System;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

namespace QuestPDF
{
    public static class Settings
    {
        /// <summary>The licence the program declares for the library; kept, never checked.</summary>
        public static LicenseType? License { get; set; }
    }
}

namespace QuestPDF.Infrastructure
{
    public enum LicenseType
    {
        Community
    }

    public enum Unit
    {
        Centimetre
    }

    /// <summary>A page size in points (1/72 inch).</summary>
    public sealed class PageSize
    {
        public float Width { get; }
        public float Height { get; }

        public PageSize(float width, float height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>The same size turned on its side: the longer edge across.</summary>
        public PageSize Landscape()
        {
            return new PageSize(Math.Max(Width, Height), Math.Min(Width, Height));
        }
    }

    /// <summary>A place in the layout that takes exactly one piece of content.</summary>
    public interface IContainer
    {
    }

    /// <summary>A table cell: a container that may span several columns.</summary>
    public interface ITableCellContainer : IContainer
    {
    }

    public interface IDocumentContainer
    {
        void Page(Action<PageDescriptor> handler);
    }

    /// <summary>Text style; unset values fall back to the page's default style, then to 12 pt black.</summary>
    public sealed class TextStyle
    {
        internal float? Size { get; private set; }

        internal TextStyle()
        {
        }

        public TextStyle FontSize(float size)
        {
            return new TextStyle { Size = size };
        }
    }
}

namespace QuestPDF.Helpers
{
    public static class PageSizes
    {
        public static PageSize A4 => new PageSize(595.4f, 842f);
        public static PageSize A5 => new PageSize(420f, 595.4f);
    }
}
