/*
 * Opens a bank-specific pay order form chosen by the combo box text when the bound button is
 * clicked. Initialize stores both controls and wires the handler, so it must run before the button
 * is used.
 */
using System;
using System.Windows.Forms;
using FenneLor.PayOrders;

namespace FenneLor.Tabs
{
    public class PayOrdersTabHelper
    {
        private ComboBox _payorderCombo;
        private Button _btnOpen;

        public void Initialize(ComboBox payorderCombo, Button btnOpen)
        {
            _payorderCombo = payorderCombo;
            _btnOpen = btnOpen;

            _btnOpen.Click += BtnOpen_Click;
        }

        private void BtnOpen_Click(object sender, EventArgs e)
        {
            // The text is checked rather than the selected item, so typed text counts as a choice.
            if (string.IsNullOrEmpty(_payorderCombo.Text))
            {
                MessageBox.Show("Please select a bank first.", "Pay Orders", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // Matches are exact and case-sensitive, including the trailing period. Any other
                // non-empty text opens nothing and shows no message.
                if (_payorderCombo.Text == "Meezan Bank Limited.")
                {
                    PO_MZ_Form mzpayord_frm = new PO_MZ_Form();
                    // ShowDialog blocks until the form closes. Dispose then frees it, because a
                    // form shown modally is not disposed when it closes.
                    mzpayord_frm.ShowDialog();
                    mzpayord_frm.Dispose();
                }

                if (_payorderCombo.Text == "Bank Al-Habib Limited.")
                {
                    PO_BAHL_Form bahlpayord_frm = new PO_BAHL_Form();
                    bahlpayord_frm.ShowDialog();
                    bahlpayord_frm.Dispose();
                }

                if (_payorderCombo.Text == "Habib Bank Limited.")
                {
                    PO_HBL_Form hblpayord_frm = new PO_HBL_Form();
                    hblpayord_frm.ShowDialog();
                    hblpayord_frm.Dispose();
                }

                if (_payorderCombo.Text == "Allied Bank Limited.")
                {
                    PO_ABL_Form ablpayord_frm = new PO_ABL_Form();
                    ablpayord_frm.ShowDialog();
                    ablpayord_frm.Dispose();
                }
            }
        }
    }
}
