/*
 * Opens the prize bond form modally on each click of the bound button and disposes it after it
 * closes; Initialize must run first to wire the handler.
 */
using System;
using System.Windows.Forms;
using FenneLor.PrizeBondForm;

namespace FenneLor.Tabs
{
    public class PrizeBondsTabHelper
    {
        private Button _openPrizeBondFormBtn;

        public void Initialize(Button openPrizeBondFormBtn)
        {
            _openPrizeBondFormBtn = openPrizeBondFormBtn;
            _openPrizeBondFormBtn.Click += OpenPrizeBondForm_Btn_Click;
        }

        private void OpenPrizeBondForm_Btn_Click(object sender, EventArgs e)
        {
            PrizeBond_frm prizebondfrm = new PrizeBond_frm();
            prizebondfrm.ShowDialog();
            prizebondfrm.Dispose();
        }
    }
}
