/*
 * Prints up to four text lines from the form's text boxes onto one page, at a millimetre position
 * chosen by the flip combo box's selected index. Each of the 25 indices, 0 to 24, pairs an X/Y
 * offset kept in Settings.Default with a fixed base offset, so a stored nudge moves the whole
 * four-line block together. Inside a branch the page Graphics is reset and switched to
 * millimetres, then the four strings are drawn 5 mm apart going down the page. A failure while
 * drawing is shown in a message box, except at index 24, where it is dropped without a message.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using FenneLor.Properties;
using Newtonsoft.Json;

namespace FenneLor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Has the PrintPageEventHandler signature and renders one page. Since e.HasMorePages is
        /// never set, it keeps its default of false, so a print job ends after this page. A
        /// SelectedIndex of -1 (nothing chosen) or above 24 matches no branch, and the page comes
        /// out blank.
        /// </summary>
        void printDocument2_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The branches are separate if statements, not else-if, but SelectedIndex holds a
            // single value, so at most one runs. An entry added to the combo box needs its own
            // branch, or it prints a blank page. Index 0 reads the MZ_Flip_X and MZ_Flip_Y pair
            // with a base of 135 mm across and 105 mm down.
            if (flipComboBox.SelectedIndex == 0)
            {
                // A 10-point face is about 3.5 mm tall, which fits inside the 5 mm step between
                // lines below. The font is built outside the try, so an exception from this
                // constructor does not reach the catch in this branch.
                Font aFont = new Font("CourierPs", 10);
                // The try covers the settings reads and casts as well as drawing. A key that is
                // not a defined setting, or a stored value that is not a boxed int, throws inside
                // it and lands in the catch.
                try
                {
                    // Clears any transform already on the page Graphics, so the coordinates below
                    // are neither scaled, rotated nor shifted by earlier drawing state.
                    e.Graphics.ResetTransform();
                    // Must come before the DrawString calls. With this unit every Rectangle value
                    // is read as millimetres, so the offsets and the 5 mm line step are physical
                    // distances on paper, whatever the printer's resolution.
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    // Worked example: with MZ_Flip_X = 2 and MZ_Flip_Y = -3, this box starts at
                    // (137, 102) mm and the next three at Y 107, 112 and 117. The 395 by 695 mm
                    // size only bounds wrapping and clipping, and text starts at the box's
                    // top-left corner. The boxes overlap, so a string containing a line break can
                    // print its second row across the line below.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MZ_Flip_X"] + 135,
                            (int) Settings.Default["MZ_Flip_Y"] + 105, 395, 695));
                    // Second line, 5 mm below the first. All four calls share the same X and
                    // differ only in this Y step.
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MZ_Flip_X"] + 135,
                            (int) Settings.Default["MZ_Flip_Y"] + 110, 395, 695));
                    // Third line, 10 mm below the first. An empty text box draws nothing but keeps
                    // its slot, so later lines do not move up to fill the gap.
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MZ_Flip_X"] + 135,
                            (int) Settings.Default["MZ_Flip_Y"] + 115, 395, 695));
                    // Fourth line, 15 mm below the first. The block therefore runs 15 mm from the
                    // top of the first box to the top of the last.
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MZ_Flip_X"] + 135,
                            (int) Settings.Default["MZ_Flip_Y"] + 120, 395, 695));
                }
                catch (Exception f)
                {
                    // The message box appears while the page is being rendered. Lines drawn before
                    // the failure stay on the page and the rest are skipped. The exception does
                    // not leave the handler, so the page still completes.
                    MessageBox.Show(f.Message);
                }
            }
            // Index 1 reads the BAHL_Flip pair with a base of 148 across and 98 down. Its lines
            // fall at Y offsets +98, +103, +108 and +113.
            if (flipComboBox.SelectedIndex == 1)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    // Example: with both BAHL offsets at 0, the first line starts at (148, 98) mm.
                    // That is 13 mm to the right of and 7 mm above where index 0 starts with zero
                    // offsets.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAHL_Flip_X"] + 148,
                            (int) Settings.Default["BAHL_Flip_Y"] + 98, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAHL_Flip_X"] + 148,
                            (int) Settings.Default["BAHL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAHL_Flip_X"] + 148,
                            (int) Settings.Default["BAHL_Flip_Y"] + 108, 395, 695));
                    // 113 = 98 + 15, the same three 5 mm steps every branch uses.
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAHL_Flip_X"] + 148,
                        (int) Settings.Default["BAHL_Flip_Y"] + 113, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 2 reads the HMB pair with a base of 148 across and 99 down, one millimetre
            // lower than index 1.
            if (flipComboBox.SelectedIndex == 2)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;

                    // The int casts make every offset a whole number of millimetres, so the
                    // smallest move a stored setting can make is 1 mm in either direction.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HMB_Flip_X"] + 148,
                            (int) Settings.Default["HMB_Flip_Y"] + 99, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HMB_Flip_X"] + 148, (int) Settings.Default["HMB_Flip_Y"] + 104, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HMB_Flip_X"] + 148, (int) Settings.Default["HMB_Flip_Y"] + 109, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HMB_Flip_X"] + 148, (int) Settings.Default["HMB_Flip_Y"] + 114, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 3 reads the AKBL pair. It is the only branch with a base of 149 across, and
            // its Y base is 100.
            if (flipComboBox.SelectedIndex == 3)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;

                    // The Y values run 100, 105, 110 and 115. With AKBL_Flip_X = 1, the block
                    // starts at X 150, two millimetres right of the 148 used by most branches.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["AKBL_Flip_X"] + 149, (int) Settings.Default["AKBL_Flip_Y"] + 100, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["AKBL_Flip_X"] + 149, (int) Settings.Default["AKBL_Flip_Y"] + 105, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["AKBL_Flip_X"] + 149, (int) Settings.Default["AKBL_Flip_Y"] + 110, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["AKBL_Flip_X"] + 149, (int) Settings.Default["AKBL_Flip_Y"] + 115, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 4 reads the UBL pair. From here through index 22, every branch uses the same
            // base of 148 across and 103 down and differs only in the settings keys it reads.
            // Changing that shared base means editing each of those branches.
            if (flipComboBox.SelectedIndex == 4)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;


                    // Example: UBL_Flip_X = -5 and UBL_Flip_Y = 4 put the four boxes at X 143 and
                    // Y 107, 112, 117 and 122 mm.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["UBL_Flip_X"] + 148,
                            (int) Settings.Default["UBL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["UBL_Flip_X"] + 148, (int) Settings.Default["UBL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["UBL_Flip_X"] + 148, (int) Settings.Default["UBL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["UBL_Flip_X"] + 148, (int) Settings.Default["UBL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 5 reads the FBL pair with base 148/103. FBL and FBLSOL (index 12) are separate
            // keys, so tuning one leaves the other where it was.
            if (flipComboBox.SelectedIndex == 5)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    // Each DrawString reads Settings.Default again instead of caching the value.
                    // An offset changed in Settings.Default before the page is rendered is
                    // therefore used on this print.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBL_Flip_X"] + 148,
                            (int) Settings.Default["FBL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBL_Flip_X"] + 148, (int) Settings.Default["FBL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBL_Flip_X"] + 148, (int) Settings.Default["FBL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBL_Flip_X"] + 148, (int) Settings.Default["FBL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 6 reads the HBL pair with base 148/103. HBLF at index 15 is a separate pair
            // with its own offsets.
            if (flipComboBox.SelectedIndex == 6)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBL_Flip_X"] + 148,
                            (int) Settings.Default["HBL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBL_Flip_X"] + 148, (int) Settings.Default["HBL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBL_Flip_X"] + 148, (int) Settings.Default["HBL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBL_Flip_X"] + 148, (int) Settings.Default["HBL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 7 reads the SCB pair with base 148/103. With SCB_Flip_Y = 2, its lines print
            // at Y 105, 110, 115 and 120.
            if (flipComboBox.SelectedIndex == 7)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SCB_Flip_X"] + 148,
                            (int) Settings.Default["SCB_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SCB_Flip_X"] + 148, (int) Settings.Default["SCB_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SCB_Flip_X"] + 148, (int) Settings.Default["SCB_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SCB_Flip_X"] + 148, (int) Settings.Default["SCB_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 8 reads the MCB pair with base 148/103. Zero offsets put the block's top-left
            // corner at (148, 103) mm.
            if (flipComboBox.SelectedIndex == 8)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MCB_Flip_X"] + 148,
                            (int) Settings.Default["MCB_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MCB_Flip_X"] + 148, (int) Settings.Default["MCB_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MCB_Flip_X"] + 148, (int) Settings.Default["MCB_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["MCB_Flip_X"] + 148, (int) Settings.Default["MCB_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 9 reads the SBL pair with base 148/103. A key name here that does not match a
            // defined setting throws on the first DrawString, so nothing prints for this index.
            if (flipComboBox.SelectedIndex == 9)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SBL_Flip_X"] + 148,
                            (int) Settings.Default["SBL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SBL_Flip_X"] + 148, (int) Settings.Default["SBL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SBL_Flip_X"] + 148, (int) Settings.Default["SBL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SBL_Flip_X"] + 148, (int) Settings.Default["SBL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 10 reads the SONERI pair with base 148/103. Only the key prefix changes from
            // the branches around it.
            if (flipComboBox.SelectedIndex == 10)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SONERI_Flip_X"] + 148,
                            (int) Settings.Default["SONERI_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SONERI_Flip_X"] + 148, (int) Settings.Default["SONERI_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SONERI_Flip_X"] + 148, (int) Settings.Default["SONERI_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SONERI_Flip_X"] + 148, (int) Settings.Default["SONERI_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 11 reads the BI pair with base 148/103. As in every branch, X is computed once
            // per line from the same key, so all four lines stay vertically aligned.
            if (flipComboBox.SelectedIndex == 11)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BI_Flip_X"] + 148,
                        (int) Settings.Default["BI_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BI_Flip_X"] + 148, (int) Settings.Default["BI_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BI_Flip_X"] + 148, (int) Settings.Default["BI_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BI_Flip_X"] + 148, (int) Settings.Default["BI_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 12 reads the FBLSOL pair with base 148/103, independent of the FBL pair at
            // index 5.
            if (flipComboBox.SelectedIndex == 12)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBLSOL_Flip_X"] + 148,
                            (int) Settings.Default["FBLSOL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBLSOL_Flip_X"] + 148, (int) Settings.Default["FBLSOL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBLSOL_Flip_X"] + 148, (int) Settings.Default["FBLSOL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["FBLSOL_Flip_X"] + 148, (int) Settings.Default["FBLSOL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 13 reads the BAFL pair with base 148/103. With BAFL_Flip_X = -3 and
            // BAFL_Flip_Y = -3, the block starts at (145, 100) mm.
            if (flipComboBox.SelectedIndex == 13)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;

                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAFL_Flip_X"] + 148, (int) Settings.Default["BAFL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAFL_Flip_X"] + 148, (int) Settings.Default["BAFL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAFL_Flip_X"] + 148, (int) Settings.Default["BAFL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BAFL_Flip_X"] + 148,
                        (int) Settings.Default["BAFL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 14 reads the DIB pair with base 148/103. Its fourth line lands at DIB_Flip_Y +
            // 118.
            if (flipComboBox.SelectedIndex == 14)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["DIB_Flip_X"] + 148, (int) Settings.Default["DIB_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["DIB_Flip_X"] + 148, (int) Settings.Default["DIB_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["DIB_Flip_X"] + 148, (int) Settings.Default["DIB_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["DIB_Flip_X"] + 148,
                            (int) Settings.Default["DIB_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }

            // Index 15 reads the HBLF pair with base 148/103, kept apart from HBL at index 6.
            if (flipComboBox.SelectedIndex == 15)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBLF_Flip_X"] + 148, (int) Settings.Default["HBLF_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBLF_Flip_X"] + 148, (int) Settings.Default["HBLF_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBLF_Flip_X"] + 148, (int) Settings.Default["HBLF_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["HBLF_Flip_X"] + 148,
                        (int) Settings.Default["HBLF_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 16 reads the ABL pair with base 148/103. ABPL at index 22 is a different pair.
            if (flipComboBox.SelectedIndex == 16)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABL_Flip_X"] + 148, (int) Settings.Default["ABL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABL_Flip_X"] + 148, (int) Settings.Default["ABL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABL_Flip_X"] + 148, (int) Settings.Default["ABL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABL_Flip_X"] + 148,
                            (int) Settings.Default["ABL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 17 reads the JS pair with base 148/103.
            if (flipComboBox.SelectedIndex == 17)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["JS_Flip_X"] + 148, (int) Settings.Default["JS_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["JS_Flip_X"] + 148, (int) Settings.Default["JS_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["JS_Flip_X"] + 148, (int) Settings.Default["JS_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["JS_Flip_X"] + 148,
                        (int) Settings.Default["JS_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 18 reads the SILK pair with base 148/103.
            if (flipComboBox.SelectedIndex == 18)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SILK_Flip_X"] + 148, (int) Settings.Default["SILK_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SILK_Flip_X"] + 148, (int) Settings.Default["SILK_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SILK_Flip_X"] + 148, (int) Settings.Default["SILK_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SILK_Flip_X"] + 148,
                        (int) Settings.Default["SILK_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 19 reads the BOP pair with base 148/103.
            if (flipComboBox.SelectedIndex == 19)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BOP_Flip_X"] + 148, (int) Settings.Default["BOP_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BOP_Flip_X"] + 148, (int) Settings.Default["BOP_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BOP_Flip_X"] + 148, (int) Settings.Default["BOP_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["BOP_Flip_X"] + 148,
                        (int) Settings.Default["BOP_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 20 reads the SINDH pair with base 148/103.
            if (flipComboBox.SelectedIndex == 20)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SINDH_Flip_X"] + 148, (int) Settings.Default["SINDH_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SINDH_Flip_X"] + 148, (int) Settings.Default["SINDH_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SINDH_Flip_X"] + 148, (int) Settings.Default["SINDH_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["SINDH_Flip_X"] + 148,
                        (int) Settings.Default["SINDH_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 21 reads the NBP pair with base 148/103.
            if (flipComboBox.SelectedIndex == 21)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["NBP_Flip_X"] + 148, (int) Settings.Default["NBP_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["NBP_Flip_X"] + 148, (int) Settings.Default["NBP_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["NBP_Flip_X"] + 148, (int) Settings.Default["NBP_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["NBP_Flip_X"] + 148,
                        (int) Settings.Default["NBP_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 22 reads the ABPL pair, the last branch using base 148/103.
            if (flipComboBox.SelectedIndex == 22)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABPL_Flip_X"] + 148, (int) Settings.Default["ABPL_Flip_Y"] + 103, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABPL_Flip_X"] + 148, (int) Settings.Default["ABPL_Flip_Y"] + 108, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABPL_Flip_X"] + 148, (int) Settings.Default["ABPL_Flip_Y"] + 113, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["ABPL_Flip_X"] + 148,
                        (int) Settings.Default["ABPL_Flip_Y"] + 118, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 23 reads the TMB pair and returns to index 0's base of 135 across and 105
            // down. If the MZ and TMB offsets are equal, the two choices print in the same place.
            if (flipComboBox.SelectedIndex == 23)
            {
                Font aFont = new Font("CourierPs", 10);
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    // Example: TMB_Flip_X = 0 and TMB_Flip_Y = 5 put the boxes at X 135 and Y 110,
                    // 115, 120 and 125 mm.
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TMB_Flip_X"] + 135,
                        (int) Settings.Default["TMB_Flip_Y"] + 105, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TMB_Flip_X"] + 135, (int) Settings.Default["TMB_Flip_Y"] + 110, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TMB_Flip_X"] + 135, (int) Settings.Default["TMB_Flip_Y"] + 115, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TMB_Flip_X"] + 135, (int) Settings.Default["TMB_Flip_Y"] + 120, 395, 695));
                }
                catch (Exception f)
                {
                    MessageBox.Show(f.Message);
                }
            }
            // Index 24 reads the TTG pair with base 135/105, like indices 0 and 23. It is the
            // highest index this handler draws for.
            if (flipComboBox.SelectedIndex == 24)
            {
                Font aFont = new Font("CourierPs", 10);
                // Unlike every other branch, the catch below is empty. A missing TTG key, a bad
                // cast or a drawing error ends this branch without a message, and the page keeps
                // only the lines drawn before the failure.
                try
                {
                    e.Graphics.ResetTransform();
                    e.Graphics.PageUnit = GraphicsUnit.Millimeter;
                    e.Graphics.DrawString(LineOne_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TTG_Flip_X"] + 135,
                        (int) Settings.Default["TTG_Flip_Y"] + 105, 395, 695));
                    e.Graphics.DrawString(LineTwo_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TTG_Flip_X"] + 135, (int) Settings.Default["TTG_Flip_Y"] + 110, 395, 695));
                    e.Graphics.DrawString(LineThree_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TTG_Flip_X"] + 135, (int) Settings.Default["TTG_Flip_Y"] + 115, 395, 695));
                    e.Graphics.DrawString(LineFour_TxtBox.Text, aFont, Brushes.Black, new Rectangle((int) Settings.Default["TTG_Flip_X"] + 135, (int) Settings.Default["TTG_Flip_Y"] + 120, 395, 695));
                }
                catch (Exception)
                {
                }
            }

        }
    }
}
