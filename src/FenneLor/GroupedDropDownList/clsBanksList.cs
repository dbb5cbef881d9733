using System.Data;
using System.Linq;
using System.Windows.Forms;
using FenneLor.ChequeSystem;

namespace FenneLor.GroupedDropDownList
{
    /// <summary>
    /// The drop-down list of banks. mGenBanksList gives the bank names, one row each in the
    /// "myValue" column, spelt as ChequeTemplateRegistry registers them and in the order of
    /// MainForm.GetBankPrefix(int) (BankId 1 to 25).
    /// </summary>
    public class clsBanksList : ComboBox
    {
        public static DataTable mGenBanksList()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("myValue", typeof(string));
            foreach (ChequeTemplate template in ChequeTemplateRegistry.GetAll().OrderBy(t => t.BankId))
            {
                dt.Rows.Add(template.DisplayName);
            }
            return dt;
        }
    }
}
