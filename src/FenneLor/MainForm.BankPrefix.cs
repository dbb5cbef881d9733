/*
 * Maps a position in the bank drop-down lists to the short prefix string that MainForm.cs uses to
 * pick a cheque template and to build per-bank settings keys such as prefix + "_Font". The
 * positions must match the order in which MainForm_Load adds the banks.
 */
using System.Drawing.Printing;
using System.Management;
using System.Data.SqlServerCe;
using System.Timers;
using System.Net.Http;
using System.Net.Http.Headers;

using System.Windows.Forms;
using System.Security.Cryptography;

using System.IO.Ports;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

using System.Net.Mail;
using WinFormAnimation;

namespace FenneLor
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Any index without a case, including -1 when nothing is selected and any index past 24,
        /// falls to the default and gets the same prefix as index 0, so those lookups quietly use
        /// that bank's template and settings.
        /// </summary>
        private string GetBankPrefix(int selectedIndex)
        {
            // Cases 0 to 24 each return a different prefix, so a bank added to the list needs a
            // new case here at the same position.
            switch (selectedIndex)
            {
                case 0:
                    return "MZ";
                case 1:
                    return "BAHL";
                case 2:
                    return "HMB";
                case 3:
                    return "AKBL";
                case 4:
                    return "UBL";
                case 5:
                    return "FBL";
                case 6:
                    return "HBL";
                case 7:
                    return "SCB";
                case 8:
                    return "MCB";
                case 9:
                    return "SBL";
                case 10:
                    return "SONERI";
                case 11:
                    return "BI";
                case 12:
                    return "FBLSOL";
                case 13:
                    return "BAFL";
                case 14:
                    return "DIB";
                case 15:
                    return "HBLF";
                case 16:
                    return "ABL";
                case 17:
                    return "JS";
                case 18:
                    return "SILK";
                case 19:
                    return "BOP";
                case 20:
                    return "SINDH";
                case 21:
                    return "NBP";
                case 22:
                    return "ABPL";
                case 23:
                    return "TMB";
                case 24:
                    return "TTG";
                default:
                    return "MZ";
            }
        }
    }
}
