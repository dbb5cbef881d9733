using System.Windows.Forms;

namespace FenneLor.Reports.Helpers
{
    /// <summary>
    /// Column alignment options
    /// </summary>
    public enum ColumnAlignment
    {
        /// <summary>
        /// How a column's values are aligned.
        /// </summary>
        Left,
        Center,
        Right
    }
}
