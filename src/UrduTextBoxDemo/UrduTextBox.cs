/*
 * Turns a right-to-left WinForms text box into a phonetic Urdu keyboard. OnKeyDown maps each
 * listed key to Urdu or Arabic script and appends it to Text, and OnKeyPress then swallows the
 * Latin character Windows would otherwise insert. The two handlers share the handled field and
 * rely on KeyDown firing before KeyPress for the same keystroke. Typing always lands at the end of
 * the text, whatever the caret position.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace UrduTextBoxDemo
{
    public class UrduTextBox : TextBox
    {
        /// <summary>
        /// Set in OnKeyDown and read by the following OnKeyPress. True means the key's script text
        /// has already been appended.
        /// </summary>
        bool handled = false;
        private System.ComponentModel.Container components = null;

        public UrduTextBox()
        {
            InitializeComponent();
            this.RightToLeft = RightToLeft.Yes;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Forces the caret to the end, where OnKeyDown appends, so the caret follows the typed
            // text even after Text is replaced.
            SelectionStart = Text.Length;
            // For a mapped key this cancels the Latin character. For anything else, such as
            // Backspace or Ctrl shortcuts, the base handling runs.
            e.Handled = handled;
            if (!handled) base.OnKeyPress(e);

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Must list exactly the keys the switch handles; a key mapped but missing here would
            // insert both characters. Control shortcuts (copy, paste, cut, select all) are left to
            // the text box.
            handled = !e.Control && (e.KeyCode == Keys.Space
                || e.KeyCode == Keys.Oemcomma
                || e.KeyCode == Keys.OemQuestion
                || e.KeyCode == Keys.OemPipe
                || e.KeyCode == Keys.Decimal
                || e.KeyCode == Keys.OemBackslash
                || e.KeyCode == Keys.OemSemicolon
                || e.KeyCode == Keys.OemQuotes
                || e.KeyCode == Keys.OemOpenBrackets
                || e.KeyCode == Keys.OemCloseBrackets
                || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
                || (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z)
                );

            // The builder starts from the whole current text and is filled even for Control or
            // unlisted keys, but it is written back only when handled is true.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(Text);

            switch (e.KeyCode)
            {
                case Keys.Space: sb.Append(" " + (char)8204); break;
                case Keys.Oemcomma: sb.Append("،"); break;
                case Keys.OemPipe: sb.Append("۔"); break;
                case Keys.OemQuestion: sb.Append("؟"); break;
                case Keys.OemBackslash: sb.Append((char)0x0602); break;
                case Keys.OemSemicolon: sb.Append("؛"); break;
                case Keys.OemQuotes: sb.Append("\""); break;
                case Keys.OemOpenBrackets: sb.Append("{"); break;
                case Keys.OemCloseBrackets: sb.Append("}"); break;
                case Keys.D0: sb.Append("٠"); break;
                case Keys.D1: sb.Append("١"); break;
                case Keys.D2: sb.Append("٢"); break;
                case Keys.D3: sb.Append("٣"); break;
                case Keys.D4: sb.Append("٤"); break;
                case Keys.D5: sb.Append("٥"); break;
                case Keys.D6: sb.Append("٦"); break;
                case Keys.D7: sb.Append("٧"); break;
                case Keys.D8: sb.Append("٨"); break;
                case Keys.D9: sb.Append("٩"); break;
                // Shift picks the second letter, and keys with one mapping, such as F, give the
                // same letter either way. For example, A gives ا and Shift+A gives آ, while Ctrl+A
                // leaves handled false, so Text is unchanged and select-all runs.
                case Keys.A: sb.Append(e.Shift ? "آ" : "ا"); break;
                case Keys.B: sb.Append(e.Shift ? "ؓ" : "ب"); break;
                case Keys.C: sb.Append(e.Shift ? "ث" : "چ"); break;
                case Keys.D: sb.Append(e.Shift ? "ڈ" : "د"); break;
                case Keys.E: sb.Append(e.Shift ? "ؐ" : "ع"); break;
                case Keys.F: sb.Append("ف"); break;
                case Keys.G: sb.Append(e.Shift ? "غ" : "گ"); break;
                case Keys.H: sb.Append(e.Shift ? "ح" : "ھ"); break;
                case Keys.I: sb.Append("ی"); break;
                case Keys.J: sb.Append(e.Shift ? "ض" : "ج"); break;
                case Keys.K: sb.Append(e.Shift ? "خ" : "ك"); break;
                case Keys.L: sb.Append(e.Shift ? "ؒ" : "ل"); break;
                case Keys.M: sb.Append("م"); break;
                case Keys.N: sb.Append(e.Shift ? "ں" : "ن"); break;
                case Keys.O: sb.Append(e.Shift ? "ة" : "ہ"); break;
                case Keys.P: sb.Append(e.Shift ? "م" : "پ"); break;
                case Keys.Q: sb.Append((char)0x0642); break;
                case Keys.R: sb.Append(e.Shift ? "ڑ" : "ر"); break;
                case Keys.S: sb.Append(e.Shift ? "ص" : "س"); break;
                case Keys.T: sb.Append(e.Shift ? "ٹ" : "ت"); break;
                case Keys.U: sb.Append((char)0x0621); break;//ء
                case Keys.V: sb.Append(e.Shift ? "ظ" : "ط"); break;
                // Shift+W appends a whole multi-word phrase in one keystroke.
                case Keys.W: sb.Append(e.Shift ? "صلى الله عليه وسلم" : "و"); break;
                case Keys.X: sb.Append(e.Shift ? "ژ" : "ش"); break;
                case Keys.Y: sb.Append((char)0x06D2); break;
                case Keys.Z: sb.Append(e.Shift ? "ذ" : "ز"); break;
                // The keypad decimal point gives the same mark as OemPipe.
                case Keys.Decimal: sb.Append("۔"); break;
            }

            // Replacing all of Text, rather than inserting at the caret, is what makes every
            // mapped key append at the end.
            if (handled) this.Text = sb.ToString();
            // Base handling still runs so KeyDown subscribers see every key, mapped or not.
            base.OnKeyDown(e);
        }
    }
}
