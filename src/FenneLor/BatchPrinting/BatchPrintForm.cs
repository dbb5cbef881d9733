/*
 * Hosts a batch cheque-printing window with two editable grids. The Simple grid holds date, bank,
 * payee, amount and remarks; the Advanced grid adds account, chequebook, cheque number, eight flag
 * tick boxes, stamp and signature. Rows are typed in, duplicated or filled down through a shared
 * right-click menu, or imported from an .xlsx file that is validated in full before any row
 * reaches the grid. In the Advanced grid, picking a Bank, Account or Chequebook reloads the next
 * dropdown through BatchPrintEngine, and cheque numbers are chosen by incrementing the last one
 * used for the same bank. Print All collects the non-blank rows into BatchRow objects, sends them
 * one at a time to BatchPrintEngine.PrintSingleCheque, and writes a status back into each grid
 * row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FenneLor.BatchPrinting
{
    /// <summary>
    /// Grid columns are built in the Load handler, not in InitializeComponent, so any code that
    /// reads cells by column name can only run after BatchPrintForm_Load.
    /// </summary>
    public class BatchPrintForm : Form
    {
        /// <summary>
        /// Passed unchanged to BatchPrintEngine.PrintSingleCheque for every printed row; the form
        /// reads nothing else from it.
        /// </summary>
        private readonly MainForm _mainForm;
        /// <summary>
        /// True only while the ExecuteBatchPrint loop runs. HandleFastEntryEnter checks it so its
        /// last-row hint does not overwrite the payee and amount shown in lblStatus during
        /// printing.
        /// </summary>
        private bool _isPrinting = false;
        /// <summary>
        /// Set when the user answers No to a continue prompt. It ends the loop and adds "(Stopped
        /// early)" to the summary. It is reset to false at the start of each batch.
        /// </summary>
        private bool _abortPrint = false;
        /// <summary>
        /// Read once at Load to decide whether the Advanced tab is selected first.
        /// </summary>
        private bool _openAdvancedTab = false;
        /// <summary>
        /// One menu shared by both grids. Its handlers pick the grid from tabControl.SelectedTab,
        /// not from the sender, so they act on the grid of the visible tab.
        /// </summary>
        private ContextMenuStrip _gridContextMenu;
        /// <summary>
        /// Created in code by SetupFastEntryOption, not by InitializeComponent, so it stays null
        /// until Load runs. ProcessCmdKey checks for null before reading it.
        /// </summary>
        private CheckBox chkAdvFastEntry;
        /// <summary>
        /// Loaded once in the constructor and used as the fixed item list of the Bank column in
        /// both grids. It is not reloaded while the form is open.
        /// </summary>
        private List<string> _bankNames;
        private TabControl tabControl;
        private TabPage tabSimple;
        private TabPage tabAdvanced;
        private TabPage tabTutorial;
        private Panel panelTop;
        private Label lblTitle;
        private Label lblSubtitle;
        private Panel panelSimpleButtons;
        private Button btnSimpleAddRow;
        private Button btnSimpleDeleteRow;
        private Button btnSimpleImport;
        private Button btnSimpleExportTemplate;
        private Button btnSimpleClear;
        private Button btnSimplePrint;
        private DataGridView dgvSimple;
        private Panel panelAdvancedTop;
        private Panel panelAdvButtons;
        private Panel panelAdvOptions;
        private Button btnAdvAddRow;
        private Button btnAdvDeleteRow;
        private Button btnAdvImport;
        private Button btnAdvExportTemplate;
        private Button btnAdvClear;
        private Button btnAdvPrint;
        private CheckBox chkAdvSaveRecords;
        private DataGridView dgvAdvanced;
        private Panel panelStatus;
        private Label lblProgress;
        private ProgressBar progressBar;
        private Label lblStatus;
        /// <summary>
        /// When ticked, ExecuteBatchPrint skips the "Print next?" prompt after successful cheques.
        /// The prompt after a failed cheque still appears.
        /// </summary>
        private CheckBox chkDontAskContinue;
        private RichTextBox rtbTutorial;
        private Label lblSimpleTip;
        private Label lblAdvTip;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because the rest of the setup works on the controls
        /// it creates. Grid columns are built later, in the Load handler.
        /// </summary>
        public BatchPrintForm(MainForm mainForm, bool openAdvancedTab = false)
        {
            this.InitializeComponent();

            _mainForm = mainForm;
            _openAdvancedTab = openAdvancedTab;
            // Fetched before Load so that SetupSimpleGrid and SetupAdvancedGrid can fill their
            // Bank combo items from it.
            _bankNames = BatchPrintEngine.GetAllBankNames();
            BuildContextMenu();
        }

        /// <summary>
        /// Builds the right-click menu; separators split the fill, duplicate and delete actions.
        /// Each handler resolves its target grid from the selected tab at click time.
        /// </summary>
        private void BuildContextMenu()
        {
            _gridContextMenu = new ContextMenuStrip();
            _gridContextMenu.Items.Add("Fill Down (copy cell to rows below)", null, FillDown_Click);
            _gridContextMenu.Items.Add("Fill Down All Columns (copy entire row below)", null, FillDownAllColumns_Click);
            _gridContextMenu.Items.Add(new ToolStripSeparator());
            _gridContextMenu.Items.Add("Duplicate Row...", null, DuplicateRow_Click);
            _gridContextMenu.Items.Add(new ToolStripSeparator());
            _gridContextMenu.Items.Add("Delete Selected Rows", null, (s, e) =>
            {
                // Picks the grid of the visible tab, the same way the other menu handlers do.
                var grid = (tabControl.SelectedTab == tabSimple) ? dgvSimple : (DataGridView)dgvAdvanced;
                DeleteSelectedRows(grid);
            });
        }

        #region Form Load

        /// <summary>
        /// Runs when the form first shows. It builds both grids' columns, adds the Fast Entry
        /// checkbox, writes the tutorial text and asks BatchPrintEngine to generate its templates.
        /// The switch to the Advanced tab happens after the grids exist.
        /// </summary>
        private void BatchPrintForm_Load(object sender, EventArgs e)
        {
            SetupSimpleGrid();
            SetupAdvancedGrid();
            SetupFastEntryOption();
            LoadTutorial();
            BatchPrintEngine.GenerateTemplates();

            if (_openAdvancedTab)
                tabControl.SelectedTab = tabAdvanced;
        }

        #endregion

        #region Setup Grids

        /// <summary>
        /// Rebuilds the columns from scratch. Every other method reads cells by these names
        /// (RowNum, Date, Bank, Payee, Amount, Remarks, PrintStatus), so renaming one here means
        /// renaming every use. The positional Rows.Add in ImportExcel also depends on this exact
        /// order of seven columns.
        /// </summary>
        private void SetupSimpleGrid()
        {
            dgvSimple.Columns.Clear();
            dgvSimple.AutoGenerateColumns = false;
            // EditOnEnter starts editing as soon as a cell becomes current. Keyboard navigation in
            // ProcessCmdKey therefore lands directly in an editor.
            dgvSimple.EditMode = DataGridViewEditMode.EditOnEnter;

            // Read-only counter filled by UpdateRowNumbers. Because it is ReadOnly, FillDown,
            // CopyRowValues and Enter navigation all skip it.
            dgvSimple.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "RowNum",
                HeaderText = "#",
                Width = 40,
                ReadOnly = true,
                DefaultCellStyle = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(245, 245, 245)
                },
                SortMode = DataGridViewColumnSortMode.NotSortable
            });

            // NullValue is only what an empty cell displays; the cell value stays null.
            // CollectSimpleRows then falls back to DateTime.Today, so the shown and printed dates
            // agree. The text is fixed when the column is built, so it shows the day the form was
            // loaded.
            dgvSimple.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "Date",
                HeaderText = "Date",
                Width = 100,
                DefaultCellStyle = new DataGridViewCellStyle { NullValue = DateTime.Today.ToString("yyyy-MM-dd") }
            });

            // Combo column with a fixed item list taken from _bankNames. A value outside that list
            // raises a DataError, which DgvBatch_DataError suppresses.
            var bankCol = new DataGridViewComboBoxColumn
            {
                Name = "Bank",
                HeaderText = "Bank",
                Width = 240,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            };

            foreach (var name in _bankNames)
                bankCol.Items.Add(name);

            dgvSimple.Columns.Add(bankCol);

            dgvSimple.Columns.Add(new DataGridViewTextBoxColumn { Name = "Payee", HeaderText = "Payee", Width = 200 });

            dgvSimple.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "Amount",
                HeaderText = "Amount",
                Width = 120,
                DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleRight }
            });

            dgvSimple.Columns.Add(new DataGridViewTextBoxColumn { Name = "Remarks", HeaderText = "Remarks", Width = 160 });
            // Written only by ExecuteBatchPrint, as Printed, Failed or Skipped. Being read-only,
            // it is never copied by fill-down or duplicate.
            dgvSimple.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "PrintStatus",
                HeaderText = "Print Status",
                Width = 85,
                ReadOnly = true,
                DefaultCellStyle = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter
                }
            });

            ApplyGridStyle(dgvSimple);
            dgvSimple.MouseDown += DgvBatch_MouseDown;
            dgvSimple.EditingControlShowing += DgvBatch_EditingControlShowing;
            // Renumbering runs on every add or remove, so each single Rows.Add inside a loop
            // renumbers the whole grid again.
            dgvSimple.RowsAdded += (s, ev) => UpdateRowNumbers(dgvSimple);
            dgvSimple.RowsRemoved += (s, ev) => UpdateRowNumbers(dgvSimple);
            dgvSimple.DataError += DgvBatch_DataError;
        }

        /// <summary>
        /// Follows the same pattern as SetupSimpleGrid, with extra columns. Account, Chequebook and
        /// ChequeNo have no column-level items: each cell keeps its own list, filled by
        /// DgvAdvanced_CellValueChanged, PopulateCascadeForImportedRow or CopyRowValues, because
        /// each row can point at a different bank.
        /// </summary>
        private void SetupAdvancedGrid()
        {
            dgvAdvanced.Columns.Clear();
            dgvAdvanced.AutoGenerateColumns = false;
            dgvAdvanced.EditMode = DataGridViewEditMode.EditOnEnter;

            dgvAdvanced.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "RowNum",
                HeaderText = "#",
                Width = 35,
                ReadOnly = true,
                DefaultCellStyle = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter,
                    BackColor = Color.FromArgb(245, 245, 245)
                },
                SortMode = DataGridViewColumnSortMode.NotSortable
            });

            dgvAdvanced.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "Date",
                HeaderText = "Date",
                Width = 85,
                DefaultCellStyle = new DataGridViewCellStyle { NullValue = DateTime.Today.ToString("yyyy-MM-dd") }
            });

            var bankColAdv = new DataGridViewComboBoxColumn
            {
                Name = "Bank",
                HeaderText = "Bank",
                Width = 170,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            };

            foreach (var name in _bankNames)
                bankColAdv.Items.Add(name);

            dgvAdvanced.Columns.Add(bankColAdv);

            dgvAdvanced.Columns.Add(new DataGridViewComboBoxColumn
            {
                Name = "Account",
                HeaderText = "Account",
                Width = 110,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            });

            dgvAdvanced.Columns.Add(new DataGridViewComboBoxColumn
            {
                Name = "Chequebook",
                HeaderText = "Chequebook",
                Width = 100,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            });

            dgvAdvanced.Columns.Add(new DataGridViewComboBoxColumn
            {
                Name = "ChequeNo",
                HeaderText = "Cheque No",
                Width = 90,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            });

            dgvAdvanced.Columns.Add(new DataGridViewTextBoxColumn { Name = "Payee", HeaderText = "Payee", Width = 130 });

            dgvAdvanced.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "Amount",
                HeaderText = "Amount",
                Width = 85,
                DefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleRight }
            });

            dgvAdvanced.Columns.Add(new DataGridViewTextBoxColumn { Name = "Remarks", HeaderText = "Remarks", Width = 100 });

            // The two arrays are paired by index and both have eight entries. The property names
            // become column names, which must match the cell names read in CollectAdvancedRows and
            // written in ImportExcel.
            string[] flagHeaders = new[] { "Cash W/D", "Clearing", "Open Pay", "Open Amt", "A/C Pay", "Cash X", "Bearer", "Counter" };
            string[] flagProps = new[] { "CashWithdrawalOnly", "ClearingOnly", "OpenPayee", "OpenAmount", "ACPayeeOnly", "CashCrossOnly", "BearersCross", "PrintCounter" };

            for (int i = 0; i < flagHeaders.Length; i++)
            {
                // TrueValue and FalseValue are plain bools. A box the user never touched holds
                // null, which IsChecked reads as false.
                dgvAdvanced.Columns.Add(new DataGridViewCheckBoxColumn
                {
                    Name = flagProps[i],
                    HeaderText = flagHeaders[i],
                    Width = 50,
                    FalseValue = false,
                    TrueValue = true
                });
            }

            var stampCol = new DataGridViewComboBoxColumn
            {
                Name = "Stamp",
                HeaderText = "Stamp",
                Width = 75,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            };
            // These strings are passed on unchanged as StampSelection. New rows get "None" in
            // btnAdvAddRow_Click, and collection falls back to "None" when the cell is empty.
            stampCol.Items.AddRange("None", "Stamp 1", "Stamp 2", "Stamp 3");
            dgvAdvanced.Columns.Add(stampCol);

            var signCol = new DataGridViewComboBoxColumn
            {
                Name = "Signature",
                HeaderText = "Sign",
                Width = 70,
                FlatStyle = FlatStyle.Flat,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton
            };
            // Same rules as Stamp; the text is passed on as SignSelection.
            signCol.Items.AddRange("None", "Sign 1", "Sign 2", "Sign 3");
            dgvAdvanced.Columns.Add(signCol);
            dgvAdvanced.Columns.Add(new DataGridViewTextBoxColumn
            {
                Name = "PrintStatus",
                HeaderText = "Status",
                Width = 65,
                ReadOnly = true,
                DefaultCellStyle = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleCenter
                }
            });

            ApplyGridStyle(dgvAdvanced);
            // Set after ApplyGridStyle, which sets 32, so this taller height wins and leaves room
            // for the wrapped flag headers.
            dgvAdvanced.ColumnHeadersHeight = 48;
            dgvAdvanced.MouseDown += DgvBatch_MouseDown;
            dgvAdvanced.EditingControlShowing += DgvBatch_EditingControlShowing;
            dgvAdvanced.RowsAdded += (s, ev) => UpdateRowNumbers(dgvAdvanced);
            dgvAdvanced.RowsRemoved += (s, ev) => UpdateRowNumbers(dgvAdvanced);
            dgvAdvanced.DataError += DgvBatch_DataError;
            // Drives the Bank → Account → Chequebook → Cheque No cascade.
            dgvAdvanced.CellValueChanged += DgvAdvanced_CellValueChanged;
            // Combo and checkbox edits normally reach the cell value only when the cell is left.
            // Committing on every dirty change makes CellValueChanged fire as soon as a dropdown
            // item is chosen or a box is ticked, so the cascade updates at once.
            dgvAdvanced.CurrentCellDirtyStateChanged += (s, ev) =>
            {
                if (dgvAdvanced.IsCurrentCellDirty)
                    dgvAdvanced.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
        }

        /// <summary>
        /// Reloads the dependent dropdowns of one row when its Bank, Account or Chequebook changes.
        /// Setting a cell Value here raises this same event again for that cell, so the steps
        /// chain. A new bank nulls Account, whose own pass clears Chequebook and Cheque No.
        /// Auto-selecting a single account then runs the Account branch, which can auto-select a
        /// chequebook and pick a cheque. Exceptions from the engine or the casts are swallowed.
        /// </summary>
        private void DgvAdvanced_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report row -1 and are ignored.
            if (e.RowIndex < 0) return;

            var row = dgvAdvanced.Rows[e.RowIndex];
            string colName = dgvAdvanced.Columns[e.ColumnIndex].Name;

            try
            {
                if (colName == "Bank")
                {
                    // When Bank changes, reload Account dropdown
                    var bankName = row.Cells["Bank"].Value?.ToString();
                    var accountCell = (DataGridViewComboBoxCell)row.Cells["Account"];

                    // Dependent lists and values are reset even when the new bank is empty, so
                    // clearing Bank leaves the row with empty dependent dropdowns.
                    accountCell.Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells["Chequebook"]).Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells["ChequeNo"]).Items.Clear();
                    row.Cells["Account"].Value = null;
                    row.Cells["Chequebook"].Value = null;
                    row.Cells["ChequeNo"].Value = null;

                    if (!string.IsNullOrEmpty(bankName))
                    {
                        // Example: a bank with accounts A and B lists both and leaves Account
                        // empty for the user; a bank with only A selects it, which re-enters this
                        // handler for the Account column.
                        var accounts = BatchPrintEngine.GetAccountsForBank(bankName);
                        foreach (var acc in accounts)
                            accountCell.Items.Add(acc);

                        // Auto-select if only one account
                        if (accounts.Count == 1)
                            row.Cells["Account"].Value = accounts[0];
                    }
                }
                else if (colName == "Account")
                {
                    // When Account changes, reload Chequebook dropdown
                    var accountNum = row.Cells["Account"].Value?.ToString();
                    var chequebookCell = (DataGridViewComboBoxCell)row.Cells["Chequebook"];
                    chequebookCell.Items.Clear();
                    ((DataGridViewComboBoxCell)row.Cells["ChequeNo"]).Items.Clear();
                    row.Cells["Chequebook"].Value = null;
                    row.Cells["ChequeNo"].Value = null;

                    if (!string.IsNullOrEmpty(accountNum))
                    {
                        // Same reset-then-load pattern one level down. A single chequebook is
                        // selected automatically, which triggers the Chequebook branch.
                        var chequebooks = BatchPrintEngine.GetChequebooksForAccount(accountNum);
                        foreach (var cb in chequebooks)
                            chequebookCell.Items.Add(cb);

                        // Auto-select first if only one
                        if (chequebooks.Count == 1)
                            row.Cells["Chequebook"].Value = chequebooks[0];
                    }
                }
                else if (colName == "Chequebook")
                {
                    // When Chequebook changes, reload Cheque dropdown AND auto-populate
                    var chequebook = row.Cells["Chequebook"].Value?.ToString();
                    var chequeCell = (DataGridViewComboBoxCell)row.Cells["ChequeNo"];
                    chequeCell.Items.Clear();
                    row.Cells["ChequeNo"].Value = null;

                    if (!string.IsNullOrEmpty(chequebook))
                    {
                        // Example: with list [000124, 000125, 000126] and an earlier row on the
                        // same bank holding 000124, the row gets 000125. With no such earlier row,
                        // it gets 000124, the first item.
                        var cheques = BatchPrintEngine.GetChequesForChequebook(chequebook);
                        foreach (var ch in cheques)
                            chequeCell.Items.Add(ch);

                        // Auto-select first available cheque number by default
                        if (cheques.Count > 0)
                        {
                            // Try to increment from the last used cheque of the same bank
                            string autoNo = FindNextChequeNumberFromPreviousRows(e.RowIndex, cheques);
                            row.Cells["ChequeNo"].Value = autoNo ?? cheques[0];
                        }
                    }
                }
            }
            catch
            {
                // Silently ignore any dropdown population errors
            }
        }
        /// <summary>
        /// Adds the Fast Entry checkbox to the Advanced options bar and binds it to the user
        /// setting BatchFastEntryEnter. Reading and saving the setting are wrapped in try/catch. A
        /// failed read leaves the box unticked; a failed save means the change is not persisted.
        /// </summary>
        private void SetupFastEntryOption()
        {
            chkAdvFastEntry = new CheckBox
            {
                Name = "chkAdvFastEntry",
                Font = new System.Drawing.Font("Segoe UI", 9.5F),
                ForeColor = Color.FromArgb(40, 60, 110),
                Location = new System.Drawing.Point(300, 7),
                Size = new System.Drawing.Size(370, 26),
                TabIndex = 2,
                Text = "Fast Entry (Enter: Payee → Amount → Remarks → next row)"
            };

            var tip = new ToolTip();
            tip.SetToolTip(chkAdvFastEntry,
                "When ON, pressing Enter in Remarks jumps straight to the next row's Payee\r\n" +
                "instead of stepping through the tick-box columns.\r\n\r\n" +
                "Tab always works normally and reaches every column, whether this is on or off.");

            try { chkAdvFastEntry.Checked = FenneLor.Properties.Settings.Default.BatchFastEntryEnter; }
            catch { chkAdvFastEntry.Checked = false; }

            // Every toggle writes the setting and saves it at once.
            chkAdvFastEntry.CheckedChanged += (s, e) =>
            {
                try
                {
                    FenneLor.Properties.Settings.Default.BatchFastEntryEnter = chkAdvFastEntry.Checked;
                    FenneLor.Properties.Settings.Default.Save();
                }
                catch { }
            };

            // Placed at x = 300, to the right of chkAdvSaveRecords, which is 280 wide at x = 6.
            panelAdvOptions.Controls.Add(chkAdvFastEntry);
        }

        /// <summary>
        /// Shared look for both grids. EnableHeadersVisualStyles must be false, or the system theme
        /// draws the headers and ignores the dark red back colour.
        /// </summary>
        private void ApplyGridStyle(DataGridView dgv)
        {
            dgv.EnableHeadersVisualStyles = false;
            dgv.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle
            {
                BackColor = Color.FromArgb(139, 0, 0),
                ForeColor = Color.White,
                Font = new Font("Segoe UI Semibold", 8.5f),
                Alignment = DataGridViewContentAlignment.MiddleCenter,
                WrapMode = DataGridViewTriState.True
            };
            // Callers may raise the height afterwards, as SetupAdvancedGrid does.
            dgv.ColumnHeadersHeight = 32;

            dgv.AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle
            {
                BackColor = Color.FromArgb(248, 248, 252)
            };

            dgv.DefaultCellStyle.SelectionBackColor = Color.FromArgb(210, 228, 248);
            dgv.DefaultCellStyle.SelectionForeColor = Color.FromArgb(30, 30, 30);
            dgv.GridColor = Color.FromArgb(220, 220, 220);
        }

        #endregion

        #region Grid Events

        /// <summary>
        /// Writes 1-based numbers into RowNum by position and skips the placeholder new row.
        /// Example: deleting row 3 of 5 renumbers the old rows 4 and 5 as 3 and 4.
        /// </summary>
        private void UpdateRowNumbers(DataGridView dgv)
        {
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                if (!dgv.Rows[i].IsNewRow)
                    dgv.Rows[i].Cells["RowNum"].Value = (i + 1).ToString();
            }
        }

        /// <summary>
        /// Replaces the active editor's own right-click menu with a new, empty ContextMenuStrip
        /// each time an editor appears, so the editor's default menu is not offered.
        /// </summary>
        private void DgvBatch_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.ContextMenuStrip = new ContextMenuStrip();
        }

        /// <summary>
        /// Combo cells raise DataError when their value is not in their item list. This can happen
        /// while the cascade, imports and copies rebuild lists. ThrowException = false stops the
        /// grid from throwing or showing its default error dialog.
        /// </summary>
        private void DgvBatch_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Suppress error
            e.ThrowException = false;
            e.Cancel = true;
        }

        /// <summary>
        /// A right-click over a data cell commits any edit, then makes that cell the only selected
        /// and current one before opening the shared menu, because every menu action works from
        /// CurrentCell or SelectedCells. Right-clicks on headers or empty space open nothing.
        /// </summary>
        private void DgvBatch_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            var dgv = (DataGridView)sender;
            var hit = dgv.HitTest(e.X, e.Y);
            if (hit.Type != DataGridViewHitTestType.Cell) return;
            if (hit.RowIndex < 0 || hit.ColumnIndex < 0) return;

            dgv.EndEdit();
            dgv.ClearSelection();
            dgv.CurrentCell = dgv.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
            dgv.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Selected = true;

            _gridContextMenu.Show(dgv, e.Location);
        }

        /// <summary>
        /// Copies the current cell's value into the same column of every data row below it. If
        /// there is no data row below, one blank row is added first, so on the last row Fill Down
        /// makes exactly one copy. Read-only columns such as RowNum and PrintStatus are refused.
        /// </summary>
        private void FillDown_Click(object sender, EventArgs e)
        {
            var dgv = (tabControl.SelectedTab == tabSimple) ? dgvSimple : (DataGridView)dgvAdvanced;
            // Commits a pending edit so the value read below is the one the user just typed.
            dgv.EndEdit();

            if (dgv.CurrentCell == null || dgv.Columns[dgv.CurrentCell.ColumnIndex].ReadOnly) return;

            int col = dgv.CurrentCell.ColumnIndex;
            int row = dgv.CurrentCell.RowIndex;
            var value = dgv.CurrentCell.Value;
            // colName decides whether cells are copied or, for the Advanced ChequeNo column,
            // incremented row by row from the row above. A row keeps its old number when the next
            // one is not in its own dropdown. Copying Bank, Account or Chequebook values fires the
            // cascade on each target row.
            string colName = dgv.Columns[col].Name;

            // Check if there's a row below to fill into
            bool hasRowBelow = false;
            for (int i = row + 1; i < dgv.Rows.Count; i++)
            {
                if (!dgv.Rows[i].IsNewRow)
                {
                    hasRowBelow = true;
                    break;
                }
            }

            // If no rows below, create one automatically
            if (!hasRowBelow)
            {
                // Rows.Add inserts the row before the placeholder new row, so the added row is a
                // real data row that the loop below fills.
                int newRow = dgv.Rows.Add();
                UpdateRowNumbers(dgv);
            }

            // Iterate from current row + 1 down to the last row
            for (int i = row + 1; i < dgv.Rows.Count; i++)
            {
                // Skip the auto-generated "new row" placeholder
                if (dgv.Rows[i].IsNewRow) continue;

                // Intelligent handling for cheque numbers in Advanced mode
                if (colName == "ChequeNo" && dgv == dgvAdvanced)
                {
                    // Increment from the row above
                    AutoIncrementChequeNumber(dgv, i - 1, i);
                }
                else
                {
                    // For all other columns, just copy the value exactly
                    dgv.Rows[i].Cells[col].Value = value;
                }
            }
        }

        /// <summary>
        /// Copies every editable cell of the current row into each data row below, adding one row
        /// if there is none. In the Advanced grid, each row's cheque number then moves on from the
        /// row above. Example: source 000501 with three same-bank rows below gives 000502, 000503
        /// and 000504, each only if that number is in the row's list.
        /// </summary>
        private void FillDownAllColumns_Click(object sender, EventArgs e)
        {
            var dgv = (tabControl.SelectedTab == tabSimple) ? dgvSimple : (DataGridView)dgvAdvanced;
            dgv.EndEdit();
            if (dgv.CurrentCell == null) return;
            int row = dgv.CurrentCell.RowIndex;

            // Check if there's a row below to fill into
            bool hasRowBelow = false;
            for (int i = row + 1; i < dgv.Rows.Count; i++)
            {
                if (!dgv.Rows[i].IsNewRow)
                {
                    hasRowBelow = true;
                    break;
                }
            }

            // If no rows below, create one automatically
            if (!hasRowBelow)
            {
                int newRow = dgv.Rows.Add();
                UpdateRowNumbers(dgv);
            }

            // Fill down to LAST ROW
            for (int i = row + 1; i < dgv.Rows.Count; i++)
            {
                // Skip the auto-generated "new row" placeholder
                if (dgv.Rows[i].IsNewRow) continue;

                // Columns are copied left to right. Bank, Account and Chequebook are written
                // first, each firing the cascade, and ChequeNo is then overwritten with the source
                // value. The increment must come after this copy, or the copy would undo it.
                CopyRowValues(dgv, row, i);

                // INTELLIGENT CHEQUE NUMBER INCREMENT for Advanced tab
                AutoIncrementChequeNumber(dgv, i - 1, i);
            }
        }

        /// <summary>
        /// Appends N copies of the current row, with N entered by the user from 1 to 500. A blank
        /// entry or Cancel does nothing. Copies go after all existing rows, not directly under the
        /// source.
        /// </summary>
        private void DuplicateRow_Click(object sender, EventArgs e)
        {
            var dgv = (tabControl.SelectedTab == tabSimple) ? dgvSimple : (DataGridView)dgvAdvanced;
            dgv.EndEdit();
            if (dgv.CurrentCell == null) return;
            int sourceRow = dgv.CurrentCell.RowIndex;
            if (sourceRow < 0 || dgv.Rows[sourceRow].IsNewRow) return;

            string input = ShowInputDialog("How many copies of this row?", "Duplicate Row", "5");
            if (string.IsNullOrEmpty(input)) return;

            // Text such as "ten" or "5.5" fails to parse. Values of 0 or 501 show the warning, and
            // nothing is added.
            if (!int.TryParse(input, out int copies) || copies < 1 || copies > 500)
            {
                MessageBox.Show("Please enter a number between 1 and 500.", "Invalid Number",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            for (int i = 0; i < copies; i++)
            {
                int newIdx = dgv.Rows.Add();
                CopyRowValues(dgv, sourceRow, newIdx);

                // INTELLIGENT CHEQUE NUMBER INCREMENT for Advanced tab
                // First duplicate uses the source row, later ones the previous row
                int incrementSourceRow = (i == 0) ? sourceRow : (newIdx - 1);
                // In the Advanced grid, incrementSourceRow only has to share the new row's bank.
                // The number itself comes from the nearest row above the new row with that bank
                // and a cheque number; for later copies, that is the copy just made. Example: with
                // the source as the last row of its bank, three copies of 000501 get 000502,
                // 000503 and 000504.
                AutoIncrementChequeNumber(dgv, incrementSourceRow, newIdx);
            }

            // Renumbers once more after the loop; RowsAdded has already renumbered after each
            // copy.
            UpdateRowNumbers(dgv);
        }

        /// <summary>
        /// Copies the values of all non-read-only columns from one row to another. Account,
        /// Chequebook and ChequeNo in the Advanced grid have no column-level items, so the source
        /// cell's list is cloned into the target first and the copied value can be shown without a
        /// DataError. Bank, Stamp and Signature have fixed column lists and are copied as values
        /// only.
        /// </summary>
        private void CopyRowValues(DataGridView dgv, int sourceRow, int targetRow)
        {
            for (int c = 0; c < dgv.Columns.Count; c++)
            {
                if (dgv.Columns[c].ReadOnly) continue;

                // For combo-box cells whose source has dropdown items, copy the full list so
                // the dropdown still opens properly even if the source value is not in the target's initial list.
                if (dgv.Columns[c] is DataGridViewComboBoxColumn)
                {
                    var srcCell = dgv.Rows[sourceRow].Cells[c] as DataGridViewComboBoxCell;
                    var tgtCell = dgv.Rows[targetRow].Cells[c] as DataGridViewComboBoxCell;
                    if (srcCell != null && tgtCell != null)
                    {
                        var srcItems = ((DataGridViewComboBoxColumn)dgv.Columns[c]).Items;
                        if (srcItems.Count == 0) // unfiltered column — copy the live dropdown list
                        {
                            tgtCell.Items.Clear();
                            foreach (var item in srcCell.Items)
                                tgtCell.Items.Add(item);
                        }
                    }
                }

                // Each assignment raises CellValueChanged. In the Advanced grid this runs the
                // cascade for Bank, Account and Chequebook, which clears and reloads later columns
                // just before they are copied over.
                dgv.Rows[targetRow].Cells[c].Value = dgv.Rows[sourceRow].Cells[c].Value;
            }
        }

        /// <summary>
        /// Small modal prompt. It returns the trimmed text on OK and null on Cancel, Esc or when
        /// the window is closed. Enter and Esc map to OK and Cancel through AcceptButton and
        /// CancelButton.
        /// </summary>
        private string ShowInputDialog(string prompt, string title, string defaultValue)
        {
            using (var dlg = new Form())
            {
                dlg.Text = title;
                dlg.Size = new System.Drawing.Size(340, 160);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MaximizeBox = false;
                dlg.MinimizeBox = false;
                dlg.Font = new System.Drawing.Font("Segoe UI", 10);

                var label = new Label { Text = prompt, Location = new System.Drawing.Point(15, 15), AutoSize = true };
                var txt = new System.Windows.Forms.TextBox { Text = defaultValue, Location = new System.Drawing.Point(15, 45), Width = 290 };
                txt.SelectAll();
                var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(120, 80), Width = 80 };
                var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(210, 80), Width = 80 };

                dlg.Controls.AddRange(new Control[] { label, txt, btnOk, btnCancel });
                dlg.AcceptButton = btnOk;
                dlg.CancelButton = btnCancel;

                return dlg.ShowDialog() == DialogResult.OK ? txt.Text.Trim() : null;
            }
        }

        #endregion

        #region Tutorial

        /// <summary>
        /// Rebuilds the How To Use text at Load. RichTextBox applies SelectionFont and
        /// SelectionColor to text appended afterwards, so each style is set just before its
        /// AppendText.
        /// </summary>
        private void LoadTutorial()
        {
            rtbTutorial.Clear();

            rtbTutorial.SelectionFont = new Font("Segoe UI Semibold", 18, FontStyle.Bold);
            rtbTutorial.SelectionColor = Color.FromArgb(139, 0, 0);
            rtbTutorial.AppendText("Batch Cheque Printing — User Guide\n\n");

            AppendSection("IMPORTANT — Before You Start",
                "Make sure your cheque alignment is correctly adjusted BEFORE using batch printing. " +
                "If the alignment is not set up properly, all cheques will be misprinted and wasted.\n\n" +
                "To verify: Print a single test cheque first using the main screen and check the alignment.");

            AppendSection("Simple Batch Print",
                "Quick batch jobs with Date, Bank, Payee, Amount, and Remarks.\n\n" +
                "1. Click '+ Add Row' or type directly into the grid\n" +
                "2. Select the Bank from the dropdown (loaded from your database)\n" +
                "3. Enter Payee, Amount, and optionally Remarks\n" +
                "4. Click 'Print All' to start\n\n" +
                "Tip: To print 10 cheques with the same details, fill one row, then right-click and choose 'Duplicate Row...' and enter 10. " +
                "All 10 rows appear instantly — modify any field as needed.");

            AppendSection("Advanced Batch Print",
                "Full control: select account, chequebook, cheque number, feature flags, stamps, and signatures.\n\n" +
                "Cascading dropdowns: When you select a Bank, the Account dropdown loads automatically. " +
                "When you select an Account, the Chequebook dropdown loads. And when you select a Chequebook, the Cheque Numbers appear — just like on the main screen.\n\n" +
                "Features: Check boxes for Cash W/D, Clearing, A/C Payee, Bearer, etc.\n" +
                "Stamp: None, Stamp 1, Stamp 2, or Stamp 3\n" +
                "Signature: None, Sign 1, Sign 2, or Sign 3\n\n" +
                "Check 'Save Records & Update Balance After Print' to save each cheque and update the account balance.");

            AppendSection("Fast Entry (Advanced tab)",
                "By default, Enter moves one cell to the right — so after Remarks it steps " +
                "into the Cash W/D, Clearing, A/C Payee and other tick-box columns.\n\n" +
                "If you normally leave those boxes alone, tick 'Fast Entry' above the grid. " +
                "Enter then moves Payee → Amount → Remarks → the next row's Payee, so you can " +
                "fill a whole batch without lifting your hands off the keyboard.\n\n" +
                "Tab is unaffected — it always moves cell by cell and still reaches every column, " +
                "including the tick boxes, Stamp and Signature. Use Tab whenever you need to set a flag " +
                "on one particular row.\n\n" +
                "The setting is remembered on this computer.");

            AppendSection("Shortcut: Duplicate Row",
                "Right-click any row and choose 'Duplicate Row...' to create multiple copies.\n" +
                "Enter the number of copies (e.g., 15) and all rows appear with the same details.\n" +
                "You can then modify individual fields like date or amount.\n\n" +
                "This is perfect for printing salary cheques, vendor payments, or any repetitive batch.");

            AppendSection("Fill Down",
                "Right-click a cell and choose 'Fill Down' to copy that cell's value to all rows below.\n" +
                "'Fill Down All Columns' copies the entire row to all rows below.\n" +
                "Great for changing all dates or payees at once.");

            AppendSection("Import from Excel",
                "Click 'Import Excel' to load from an .xlsx file. Click 'Export Template' to get a blank template.\n\n" +
                "Simple: Date | Bank | Payee | Amount | Remarks\n" +
                "Advanced: Date | Bank | Account | Chequebook | ChequeNo | Payee | Amount | Remarks | CashWithdrawalOnly | ClearingOnly | OpenPayee | OpenAmount | ACPayeeOnly | CashCrossOnly | BearersCross | PrintCounter | Stamp | Signature\n\n" +
                "Bank: Use codes (MBL, BAHL, UBL) or full names. Flags: Y/N.\n" +
                "Stamp: None/Stamp 1/Stamp 2/Stamp 3. Signature: None/Sign 1/Sign 2/Sign 3.");
        }

        /// <summary>
        /// Appends one section: a bold grey heading after a blank line, then the body in regular
        /// text.
        /// </summary>
        private void AppendSection(string title, string body)
        {
            rtbTutorial.SelectionFont = new Font("Segoe UI Semibold", 12, FontStyle.Bold);
            rtbTutorial.SelectionColor = Color.FromArgb(60, 60, 60);
            rtbTutorial.AppendText("\n" + title + "\n");

            rtbTutorial.SelectionFont = new Font("Segoe UI", 10.5f);
            rtbTutorial.SelectionColor = Color.FromArgb(40, 40, 40);
            rtbTutorial.AppendText(body + "\n");
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Appends a blank row whose Date cell holds today's date as a real value, not just the
        /// NullValue display.
        /// </summary>
        private void btnSimpleAddRow_Click(object sender, EventArgs e)
        {
            int r = dgvSimple.Rows.Add();
            dgvSimple.Rows[r].Cells["Date"].Value = DateTime.Today.ToString("yyyy-MM-dd");
            UpdateRowNumbers(dgvSimple);
        }

        private void btnDeleteRow_Click(object sender, EventArgs e) { DeleteSelectedRows(dgvSimple); }

        private void btnSimpleImport_Click(object sender, EventArgs e) { ImportExcel(dgvSimple, false); }
        private void btnExportTemplate_Click(object sender, EventArgs e) { ExportTemplate(false); }

        /// <summary>
        /// Asks for confirmation only when there are data rows; with an empty grid the click does
        /// nothing. Rows.Clear also removes any print statuses.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (HasDataRows(dgvSimple) && MessageBox.Show("Clear all rows?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                dgvSimple.Rows.Clear();
        }

        /// <summary>
        /// Simple batches always pass isAdvanced false and never save records.
        /// </summary>
        private void btnPrintAll_Click(object sender, EventArgs e)
        {
            var rows = CollectSimpleRows();
            if (rows.Count == 0) { MessageBox.Show("No cheques to print.", "Empty Batch", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            ExecuteBatchPrint(rows, false, false);
        }

        /// <summary>
        /// Pre-sets Stamp and Signature to "None" so both combos start on a valid item.
        /// </summary>
        private void btnAdvAddRow_Click(object sender, EventArgs e)
        {
            int r = dgvAdvanced.Rows.Add();
            dgvAdvanced.Rows[r].Cells["Date"].Value = DateTime.Today.ToString("yyyy-MM-dd");
            dgvAdvanced.Rows[r].Cells["Stamp"].Value = "None";
            dgvAdvanced.Rows[r].Cells["Signature"].Value = "None";
            UpdateRowNumbers(dgvAdvanced);
        }

        private void btnAdvDeleteRow_Click(object sender, EventArgs e) { DeleteSelectedRows(dgvAdvanced); }
        private void btnAdvImport_Click(object sender, EventArgs e) { ImportExcel(dgvAdvanced, true); }
        private void btnAdvExportTemplate_Click(object sender, EventArgs e) { ExportTemplate(true); }

        private void btnAdvClear_Click(object sender, EventArgs e)
        {
            if (HasDataRows(dgvAdvanced) && MessageBox.Show("Clear all rows?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                dgvAdvanced.Rows.Clear();
        }

        private void btnAdvPrintAll_Click(object sender, EventArgs e)
        {
            var rows = CollectAdvancedRows();
            if (rows.Count == 0) { MessageBox.Show("No cheques to print.", "Empty Batch", MessageBoxButtons.OK, MessageBoxIcon.Information); return; }
            // Only the Advanced tab can ask the engine to save records, through chkAdvSaveRecords.
            ExecuteBatchPrint(rows, true, chkAdvSaveRecords.Checked);
        }

        /// <summary>
        /// True when at least one row besides the placeholder exists, even if that row is blank.
        /// </summary>
        private bool HasDataRows(DataGridView dgv) { return dgv.Rows.Cast<DataGridViewRow>().Any(r => !r.IsNewRow); }

        /// <summary>
        /// Deletes every row that has at least one selected cell. Indexes go into a set so a row
        /// with several selected cells counts once. Removal runs from highest to lowest so each
        /// removal leaves the remaining indexes valid. Example: cells selected in rows 2, 2 and 5
        /// remove row 5, then row 2.
        /// </summary>
        private void DeleteSelectedRows(DataGridView dgv)
        {
            var rowsToRemove = new HashSet<int>();
            foreach (DataGridViewCell cell in dgv.SelectedCells)
            {
                if (!dgv.Rows[cell.RowIndex].IsNewRow)
                    rowsToRemove.Add(cell.RowIndex);
            }
            foreach (var idx in rowsToRemove.OrderByDescending(i => i))
                dgv.Rows.RemoveAt(idx);
            UpdateRowNumbers(dgv);
        }

        #endregion

        #region Import / Export

        /// <summary>
        /// Imports an .xlsx file in three gated steps: the file must open exclusively, it must
        /// yield at least one row, and every row must pass ValidateImportedRows. Only then are rows
        /// appended after any existing rows; one bad row blocks the whole file. isAdvanced chooses
        /// the grid that is written to, while dgv is used only for renumbering.
        /// </summary>
        private void ImportExcel(DataGridView dgv, bool isAdvanced)
        {
            using (var ofd = new OpenFileDialog { Filter = "Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*", Title = "Import Batch Print Excel File" })
            {
                if (ofd.ShowDialog() != DialogResult.OK) return;

                // Pre-flight 1: is the file currently locked by Excel or another app?
                try
                {
                    // Opening with FileShare.None fails while another program holds the file open.
                    // Any exception here, including a missing file or denied access, produces the
                    // same close-the-file message.
                    using (File.Open(ofd.FileName, FileMode.Open, FileAccess.Read, FileShare.None)) { }
                }
                catch
                {
                    MessageBox.Show(
                        "Please close the Excel file before importing.",
                        "File In Use",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                // Read file
                var rows = BatchPrintEngine.ImportFromExcel(ofd.FileName, isAdvanced);

                if (rows.Count == 0)
                {
                    MessageBox.Show("No data rows found.", "Empty File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Pre-flight 2: validate every row before touching the grid.
                var issues = ValidateImportedRows(rows, isAdvanced);

                // When there is any issue, nothing is added and the full report is shown instead.
                if (issues.Count > 0)
                {
                    ShowImportValidationReport(issues, ofd.FileName);
                    return;
                }

                // All rows valid — add them to the grid
                foreach (var row in rows)
                {
                    if (isAdvanced)
                    {
                        int idx = dgvAdvanced.Rows.Add();
                        var gridRow = dgvAdvanced.Rows[idx];
                        gridRow.Cells["Date"].Value = row.Date.ToString("yyyy-MM-dd");
                        // Setting Bank already fires DgvAdvanced_CellValueChanged, which clears
                        // Account and may auto-fill it. PopulateCascadeForImportedRow then
                        // rebuilds the lists and applies the imported Account, Chequebook and
                        // Cheque No.
                        gridRow.Cells["Bank"].Value = row.BankName;

                        // POPULATE DROPDOWNS FIRST (before setting values)
                        PopulateCascadeForImportedRow(gridRow, row);

                        // NOW set the values in the cells (which were just populated)
                        gridRow.Cells["Payee"].Value = row.Payee;
                        gridRow.Cells["Amount"].Value = row.Amount;
                        gridRow.Cells["Remarks"].Value = row.Remarks;
                        gridRow.Cells["CashWithdrawalOnly"].Value = row.CashWithdrawalOnly;
                        gridRow.Cells["ClearingOnly"].Value = row.ClearingOnly;
                        gridRow.Cells["OpenPayee"].Value = row.OpenPayee;
                        gridRow.Cells["OpenAmount"].Value = row.OpenAmount;
                        gridRow.Cells["ACPayeeOnly"].Value = row.ACPayeeOnly;
                        gridRow.Cells["CashCrossOnly"].Value = row.CashCrossOnly;
                        gridRow.Cells["BearersCross"].Value = row.BearersCross;
                        gridRow.Cells["PrintCounter"].Value = row.PrintCounter;
                        // Empty stamp or signature selections from the sheet fall back to "None".
                        gridRow.Cells["Stamp"].Value = row.StampSelection ?? "None";
                        gridRow.Cells["Signature"].Value = row.SignSelection ?? "None";
                    }
                    else
                    {
                        // Values are positional, in Simple grid column order. RowNum and
                        // PrintStatus start empty, and RowNum is filled by renumbering.
                        dgvSimple.Rows.Add("", row.Date.ToString("yyyy-MM-dd"), row.BankName, row.Payee, row.Amount, row.Remarks, "");
                    }
                }
                UpdateRowNumbers(dgv);
                // Show success message
                MessageBox.Show(string.Format("Imported {0} cheque(s).", rows.Count), "Import Complete",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Populate the cascade dropdowns for an imported row so the cells have their items loaded
        /// AND the values set. This ensures users see the populated dropdowns when they interact with the cell.
        /// </summary>
        private void PopulateCascadeForImportedRow(DataGridViewRow gridRow, BatchRow data)
        {
            // Any exception stops filling the remaining columns of this row but does not stop the
            // import.
            try
            {
                // Populate Account dropdown if bank is set
                if (!string.IsNullOrEmpty(data.BankName))
                {
                    // Each list is rebuilt from the engine, and an imported value is applied only
                    // if it appears in that list. Otherwise the cell keeps whatever the cascade
                    // left, which may be empty or a single auto-selected item. The next step still
                    // loads chequebooks for the imported account even if that account was not
                    // applied.
                    var accounts = BatchPrintEngine.GetAccountsForBank(data.BankName);
                    var accountCell = (DataGridViewComboBoxCell)gridRow.Cells["Account"];
                    // The Bank cascade may have filled the list already; it is filled once here.
                    accountCell.Items.Clear();
                    foreach (var acc in accounts)
                        accountCell.Items.Add(acc);

                    // Now set the account value (which was imported from Excel)
                    if (!string.IsNullOrEmpty(data.AccountNumber) && accounts.Contains(data.AccountNumber))
                        gridRow.Cells["Account"].Value = data.AccountNumber;
                }

                // Populate Chequebook dropdown if account is set
                if (!string.IsNullOrEmpty(data.AccountNumber))
                {
                    var chequebooks = BatchPrintEngine.GetChequebooksForAccount(data.AccountNumber);
                    var chequebookCell = (DataGridViewComboBoxCell)gridRow.Cells["Chequebook"];
                    chequebookCell.Items.Clear();
                    foreach (var cb in chequebooks)
                        chequebookCell.Items.Add(cb);

                    // Now set the chequebook value (which was imported from Excel)
                    if (!string.IsNullOrEmpty(data.ChequebookName) && chequebooks.Contains(data.ChequebookName))
                        gridRow.Cells["Chequebook"].Value = data.ChequebookName;
                }

                // Populate Cheque Number dropdown if chequebook is set
                if (!string.IsNullOrEmpty(data.ChequebookName))
                {
                    // Setting Chequebook above has already auto-picked a cheque through the
                    // cascade. The imported cheque number replaces it only when this chequebook's
                    // list contains it.
                    var cheques = BatchPrintEngine.GetChequesForChequebook(data.ChequebookName);
                    var chequeCell = (DataGridViewComboBoxCell)gridRow.Cells["ChequeNo"];
                    chequeCell.Items.Clear();
                    foreach (var ch in cheques)
                        chequeCell.Items.Add(ch);

                    // Now set the cheque number value (which was imported from Excel)
                    if (!string.IsNullOrEmpty(data.ChequeNumber) && cheques.Contains(data.ChequeNumber))
                        gridRow.Cells["ChequeNo"].Value = data.ChequeNumber;
                }
            }
            catch
            {
                // Silently ignore populate errors on import
            }
        }
        /// <summary>
        /// Shows a save dialog and writes the rows currently in the matching grid through
        /// BatchPrintEngine.ExportToExcel; an empty grid passes an empty list. Rows with both Bank
        /// and Payee blank are left out, because the Collect methods skip them.
        /// </summary>
        private void ExportTemplate(bool isAdvanced)
        {
            using (var sfd = new SaveFileDialog { Filter = "Excel Files (*.xlsx)|*.xlsx", FileName = isAdvanced ? "BatchPrint_Advanced_Template.xlsx" : "BatchPrint_Simple_Template.xlsx" })
            {
                if (sfd.ShowDialog() != DialogResult.OK) return;
                var rows = isAdvanced ? CollectAdvancedRows() : CollectSimpleRows();
                BatchPrintEngine.ExportToExcel(rows, sfd.FileName, isAdvanced);
                MessageBox.Show("Template exported.", "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Validates imported rows before they're added to the grid.
        /// Returns human-readable issues, empty list if all rows pass.
        /// Catches the typical mistakes: empty fields, banks not in the DB,
        /// and (for Advanced) missing account/chequebook/cheque information.
        /// </summary>
        private List<string> ValidateImportedRows(List<BatchRow> rows, bool isAdvanced)
        {
            var issues = new List<string>();
            for (int i = 0; i < rows.Count; i++)
            {
                var r = rows[i];
                // The reported number is i + 2, on the basis that rows come in sheet order under
                // one header row. Example: the third item is reported as Row 4.
                int sheetRow = i + 2; // header is row 1, data starts at row 2

                var missing = new List<string>();
                // An empty bank is listed as missing. A non-empty bank that
                // ResolveCanonicalBankName cannot map gets its own issue line, so one row can
                // produce two lines: one for the bank and one for missing fields.
                if (string.IsNullOrWhiteSpace(r.BankName)) missing.Add("Bank");
                else if (BatchPrintEngine.ResolveCanonicalBankName(r.BankName) == null)
                    issues.Add($"Row {sheetRow}: Bank \"{r.BankName}\" is not recognized. Use one of the canonical names from the Bank Codes sheet, or its code (e.g. MBL, BAHL, UBL).");

                if (string.IsNullOrWhiteSpace(r.Payee)) missing.Add("Payee");
                if (string.IsNullOrWhiteSpace(r.Amount)) missing.Add("Amount");

                // Advanced rows also need Account, Chequebook and ChequeNo; the Simple check never
                // looks at them. Amount is checked only for being non-blank, not for being a
                // number.
                if (isAdvanced)
                {
                    if (string.IsNullOrWhiteSpace(r.AccountNumber)) missing.Add("Account");
                    if (string.IsNullOrWhiteSpace(r.ChequebookName)) missing.Add("Chequebook");
                    if (string.IsNullOrWhiteSpace(r.ChequeNumber)) missing.Add("ChequeNo");
                }

                if (missing.Count > 0)
                {
                    issues.Add($"Row {sheetRow}: missing required field(s) — " + string.Join(", ", missing));
                }
            }
            return issues;
        }

        /// <summary>
        /// Formats the issues into one report. At most 25 are listed, followed by a count of the
        /// rest. Example: 30 issues show 25 lines and "… and 5 more issue(s) not shown."
        /// </summary>
        private void ShowImportValidationReport(List<string> issues, string filePath)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine($"Cannot import \"{Path.GetFileName(filePath)}\" — the file has {issues.Count} issue(s):");
            sb.AppendLine();
            int shown = Math.Min(issues.Count, 25);
            for (int i = 0; i < shown; i++) sb.AppendLine("  • " + issues[i]);
            if (issues.Count > shown)
            {
                sb.AppendLine();
                sb.AppendLine($"  … and {issues.Count - shown} more issue(s) not shown.");
            }
            sb.AppendLine();
            sb.AppendLine("Please fix these issues in your Excel file and try importing again.");
            sb.AppendLine();
            sb.AppendLine("Tips:");
            sb.AppendLine("  • Bank: use the bank code (MBL, BAHL, UBL, etc.) or the full canonical name.");
            sb.AppendLine("  • Use 'Export Template' to get a blank file with the correct columns.");
            sb.AppendLine("  • For Advanced batch: Account, Chequebook, and Cheque No are all required.");

            ShowScrollableMessage("Import Failed — Fix Excel and Try Again", sb.ToString());
        }

        /// <summary>
        /// Resizable modal dialog with read-only scrolling text, a Copy Report button and a Close
        /// button that Enter and Esc also trigger.
        /// </summary>
        private void ShowScrollableMessage(string title, string body)
        {
            using (var dlg = new Form())
            {
                dlg.Text = title;
                dlg.Size = new System.Drawing.Size(640, 440);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.FormBorderStyle = FormBorderStyle.Sizable;
                dlg.MaximizeBox = false;
                dlg.MinimizeBox = false;
                dlg.Font = new Font("Segoe UI", 9.5f);

                var txt = new System.Windows.Forms.TextBox
                {
                    Multiline = true,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Vertical,
                    WordWrap = true,
                    Dock = DockStyle.Fill,
                    Font = new Font("Consolas", 9.5f),
                    BackColor = Color.White,
                    Text = body
                };

                var btnPanel = new Panel { Dock = DockStyle.Bottom, Height = 48, Padding = new Padding(8) };
                var btnCopy = new Button
                {
                    Text = "Copy Report",
                    Width = 110,
                    Height = 32,
                    Dock = DockStyle.Left,
                    FlatStyle = FlatStyle.Flat
                };
                btnCopy.Click += (s, e) =>
                {
                    // Clipboard errors are ignored. The button label changes only when copying
                    // succeeded.
                    try { Clipboard.SetText(body); btnCopy.Text = "✓ Copied"; } catch { }
                };

                var btnClose = new Button
                {
                    Text = "Close",
                    Width = 90,
                    Height = 32,
                    Dock = DockStyle.Right,
                    FlatStyle = FlatStyle.Flat,
                    DialogResult = DialogResult.OK
                };

                btnPanel.Controls.Add(btnClose);
                btnPanel.Controls.Add(btnCopy);

                // The Fill TextBox is added before the Bottom panel. WinForms docks the control
                // added last first, so the button panel takes its strip at the bottom and the text
                // fills what remains.
                dlg.Controls.Add(txt);
                dlg.Controls.Add(btnPanel);
                dlg.AcceptButton = btnClose;
                dlg.CancelButton = btnClose;

                // Shown with this form as owner, so it blocks the batch form until it is closed.
                dlg.ShowDialog(this);
            }
        }

        #endregion

        #region Data Collection

        /// <summary>
        /// Turns Simple grid rows into BatchRow objects in grid order. Rows with both Bank and
        /// Payee blank are skipped, and FindGridRowIndex applies the same rule so batch positions
        /// map back to grid rows. An empty or unparsable date becomes today, and Amount stays as
        /// the cell's text.
        /// </summary>
        private List<BatchRow> CollectSimpleRows()
        {
            var rows = new List<BatchRow>();
            foreach (DataGridViewRow gr in dgvSimple.Rows)
            {
                if (gr.IsNewRow) continue;
                string bank = gr.Cells["Bank"].Value?.ToString();
                string payee = gr.Cells["Payee"].Value?.ToString();
                if (string.IsNullOrWhiteSpace(bank) && string.IsNullOrWhiteSpace(payee)) continue;

                DateTime date;
                rows.Add(new BatchRow
                {
                    Date = DateTime.TryParse(gr.Cells["Date"].Value?.ToString(), out date) ? date : DateTime.Today,
                    BankName = bank ?? "",
                    BankCode = BatchPrintEngine.GetBankCode(bank) ?? "",
                    Payee = payee ?? "",
                    Amount = gr.Cells["Amount"].Value?.ToString() ?? "",
                    Remarks = gr.Cells["Remarks"].Value?.ToString() ?? ""
                });
            }
            return rows;
        }

        /// <summary>
        /// Same skip and date rules as CollectSimpleRows, plus the cascade and flag columns. Empty
        /// Account, Chequebook or Cheque No become empty strings; empty Stamp or Signature become
        /// "None".
        /// </summary>
        private List<BatchRow> CollectAdvancedRows()
        {
            var rows = new List<BatchRow>();
            foreach (DataGridViewRow gr in dgvAdvanced.Rows)
            {
                if (gr.IsNewRow) continue;
                string bank = gr.Cells["Bank"].Value?.ToString();
                string payee = gr.Cells["Payee"].Value?.ToString();
                if (string.IsNullOrWhiteSpace(bank) && string.IsNullOrWhiteSpace(payee)) continue;

                DateTime date;
                rows.Add(new BatchRow
                {
                    Date = DateTime.TryParse(gr.Cells["Date"].Value?.ToString(), out date) ? date : DateTime.Today,
                    BankName = bank ?? "",
                    BankCode = BatchPrintEngine.GetBankCode(bank) ?? "",
                    Payee = payee ?? "",
                    Amount = gr.Cells["Amount"].Value?.ToString() ?? "",
                    Remarks = gr.Cells["Remarks"].Value?.ToString() ?? "",
                    AccountNumber = gr.Cells["Account"].Value?.ToString() ?? "",
                    ChequebookName = gr.Cells["Chequebook"].Value?.ToString() ?? "",
                    ChequeNumber = gr.Cells["ChequeNo"].Value?.ToString() ?? "",
                    CashWithdrawalOnly = IsChecked(gr.Cells["CashWithdrawalOnly"].Value),
                    ClearingOnly = IsChecked(gr.Cells["ClearingOnly"].Value),
                    OpenPayee = IsChecked(gr.Cells["OpenPayee"].Value),
                    OpenAmount = IsChecked(gr.Cells["OpenAmount"].Value),
                    ACPayeeOnly = IsChecked(gr.Cells["ACPayeeOnly"].Value),
                    CashCrossOnly = IsChecked(gr.Cells["CashCrossOnly"].Value),
                    BearersCross = IsChecked(gr.Cells["BearersCross"].Value),
                    PrintCounter = IsChecked(gr.Cells["PrintCounter"].Value),
                    StampSelection = gr.Cells["Stamp"].Value?.ToString() ?? "None",
                    SignSelection = gr.Cells["Signature"].Value?.ToString() ?? "None"
                });
            }
            return rows;
        }

        /// <summary>
        /// Only a boxed true counts. Null from an untouched checkbox, and any non-bool value, count
        /// as false.
        /// </summary>
        private bool IsChecked(object value)
        {
            if (value is bool b) return b;
            return false;
        }

        #endregion

        #region Grid Navigation

        /// <summary>
        /// Takes over a plain Enter, with no modifier keys, while the grid on the visible tab is
        /// focused or editing, so Enter moves right instead of down. Returning true consumes the
        /// key, which also stops the beep. Other keys, and Enter pressed elsewhere, go to the base
        /// handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Return)
            {
                DataGridView dgv = null;

                // Check if Simple tab is active and grid has focus or editing
                if (tabControl.SelectedTab == tabSimple && dgvSimple.Focused)
                    dgv = dgvSimple;
                else if (tabControl.SelectedTab == tabSimple && dgvSimple.EditingControl != null)
                    dgv = dgvSimple;
                // Check if Advanced tab is active and grid has focus or editing
                else if (tabControl.SelectedTab == tabAdvanced && dgvAdvanced.Focused)
                    dgv = dgvAdvanced;
                else if (tabControl.SelectedTab == tabAdvanced && dgvAdvanced.EditingControl != null)
                    dgv = dgvAdvanced;

                if (dgv != null && dgv.CurrentCell != null)
                {
                    // Committing first keeps the typed value when CurrentCell moves. In the
                    // Advanced grid this can fire the cascade before navigation.
                    dgv.EndEdit(); // Commit any in-progress editing first

                    int row = dgv.CurrentCell.RowIndex;
                    int col = dgv.CurrentCell.ColumnIndex;

                    // Fast Entry: field -> next field -> next row (only for the Advanced grid,
                    // only when the user has switched it on in the Advanced toolbar).
                    if (dgv == dgvAdvanced && chkAdvFastEntry != null && chkAdvFastEntry.Checked
                        && IsFastEntryColumn(dgv, col))
                    {
                        HandleFastEntryEnter(dgv, row, col);
                        return true;
                    }

                    // Example in the Simple grid: from Remarks (index 5) the only later column is
                    // read-only PrintStatus, so nextCol is -1 and Enter lands on Date (index 1) of
                    // the next row. On the last data row nothing moves, but the key is still
                    // consumed.
                    int nextCol = FindNextEditableColumn(dgv, row, col + 1);

                    if (nextCol >= 0)
                    {
                        // Move right within same row
                        dgv.CurrentCell = dgv.Rows[row].Cells[nextCol];
                    }
                    else
                    {
                        // Jump to first editable column of NEXT row
                        int nextRow = row + 1;
                        if (nextRow < dgv.Rows.Count && !dgv.Rows[nextRow].IsNewRow)
                        {
                            int firstCol = FindNextEditableColumn(dgv, nextRow, 0);
                            if (firstCol >= 0)
                                dgv.CurrentCell = dgv.Rows[nextRow].Cells[firstCol];
                        }
                    }

                    return true; // Suppress beep
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Returns the first visible, non-read-only column at or after startCol, or -1. Read-only
        /// settings on single cells are not considered.
        /// </summary>
        private int FindNextEditableColumn(DataGridView dgv, int row, int startCol)
        {
            for (int i = startCol; i < dgv.Columns.Count; i++)
            {
                if (!dgv.Columns[i].ReadOnly && dgv.Columns[i].Visible)
                    return i;
            }
            return -1; // No editable column found in this direction
        }

        /// <summary>
        /// Columns that Fast Entry treats as a block. Pressing Enter cycles through these
        /// three in order; Tab is unaffected and still moves cell by cell across everything.
        /// </summary>
        private static readonly string[] FastEntryCycle = { "Payee", "Amount", "Remarks" };

        /// <summary>
        /// True only when the column is named Payee, Amount or Remarks; an out-of-range index gives
        /// false.
        /// </summary>
        private bool IsFastEntryColumn(DataGridView dgv, int col)
        {
            if (col < 0 || col >= dgv.Columns.Count) return false;
            return Array.IndexOf(FastEntryCycle, dgv.Columns[col].Name) >= 0;
        }

        /// <summary>
        /// Moves through FastEntryCycle: Payee to Amount, Amount to Remarks, and Remarks to the
        /// next row's Payee. If the next column is hidden or read-only, it jumps to the next row as
        /// well. On the last data row the cell stays put, and lblStatus shows a hint unless a batch
        /// is printing.
        /// </summary>
        private void HandleFastEntryEnter(DataGridView dgv, int row, int col)
        {
            int idx = Array.IndexOf(FastEntryCycle, dgv.Columns[col].Name);
            if (idx < 0) return;

            // Next field in the cycle, e.g. Payee -> Amount -> Remarks
            if (idx < FastEntryCycle.Length - 1)
            {
                var nextCol = dgv.Columns[FastEntryCycle[idx + 1]];
                if (nextCol != null && nextCol.Visible && !nextCol.ReadOnly)
                {
                    dgv.CurrentCell = dgv.Rows[row].Cells[nextCol.Index];
                    return;
                }
            }

            // End of the block (Remarks) - jump to Payee of the next row
            int nextRow = row + 1;
            if (nextRow < dgv.Rows.Count && !dgv.Rows[nextRow].IsNewRow)
            {
                var firstCol = dgv.Columns[FastEntryCycle[0]];
                if (firstCol != null && firstCol.Visible && !firstCol.ReadOnly)
                {
                    dgv.CurrentCell = dgv.Rows[nextRow].Cells[firstCol.Index];
                    return;
                }
            }

            // Last row - nothing more to do, stay put
            if (!_isPrinting)
                lblStatus.Text = "Last row — use '+ Add Row' or right-click → Duplicate Row to continue.";
        }

        /// <summary>
        /// Finds the next cheque number for the current row based on previous rows with the same bank.
        /// Used by cascading cheque-number dropdown to pre-select the next available cheque.
        /// </summary>
        private string FindNextChequeNumberFromPreviousRows(int currentRowIndex, List<string> availableCheques)
        {
            // Only the nearest earlier row with the same Bank name and a non-empty cheque number
            // is used, so a row on another account of that bank still counts. It first tries that
            // number plus one, if the list holds it, then the item after that number in the list.
            // Example: previous 000130 with list [000130, 000135] gives 000135, because 000131 is
            // missing.
            try
            {
                var bank = dgvAdvanced.Rows[currentRowIndex].Cells["Bank"].Value?.ToString();

                if (string.IsNullOrEmpty(bank))
                    return null;

                // Scan previous rows for the last cheque number with same bank
                for (int i = currentRowIndex - 1; i >= 0; i--)
                {
                    if (dgvAdvanced.Rows[i].IsNewRow) continue;

                    var prevBank = dgvAdvanced.Rows[i].Cells["Bank"].Value?.ToString();
                    if (prevBank != bank) continue;

                    var prevChequeNo = dgvAdvanced.Rows[i].Cells["ChequeNo"].Value?.ToString();
                    if (string.IsNullOrEmpty(prevChequeNo)) continue;

                    // Found a previous cheque - try to increment it
                    string nextChequeNo = IncrementChequeNumber(prevChequeNo);

                    if (nextChequeNo != null && availableCheques.Contains(nextChequeNo))
                        return nextChequeNo;

                    // If increment doesn't work, just pick next chronological one
                    int prevIndex = availableCheques.IndexOf(prevChequeNo);
                    if (prevIndex >= 0 && prevIndex + 1 < availableCheques.Count)
                        return availableCheques[prevIndex + 1];

                    // Stops at the first qualifying row even when neither rule found a number. The
                    // caller then falls back to the first cheque in the list.
                    break;
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Auto-increments the cheque number in the target row when source and target share the same bank.
        /// Takes the last cheque number above the target row for that bank and selects the next one
        /// if it exists in the target row's dropdown; otherwise the cheque number is left as is.
        /// </summary>
        private void AutoIncrementChequeNumber(DataGridView dgv, int sourceRow, int targetRow)
        {
            // Returns at once for the Simple grid, which has no cheque columns.
            if (dgv != dgvAdvanced) return; // Only for Advanced tab

            try
            {
                // Source and target must use the same bank
                var sourceBank = dgv.Rows[sourceRow].Cells["Bank"].Value?.ToString() ?? "";
                var targetBank = dgv.Rows[targetRow].Cells["Bank"].Value?.ToString() ?? "";
                // sourceRow is used only for this bank check; the number itself is read from the
                // rows above targetRow.
                if (string.IsNullOrEmpty(sourceBank) || sourceBank != targetBank) return;

                // Look backward from the target row for the last cheque number of the same bank
                string lastChequeNo = null;
                for (int i = targetRow - 1; i >= 0; i--)
                {
                    if (dgv.Rows[i].IsNewRow) continue;

                    var prevBank = dgv.Rows[i].Cells["Bank"].Value?.ToString() ?? "";
                    if (prevBank != sourceBank) continue;

                    var prevChequeNo = dgv.Rows[i].Cells["ChequeNo"].Value?.ToString();
                    if (!string.IsNullOrEmpty(prevChequeNo))
                    {
                        lastChequeNo = prevChequeNo;
                        break;
                    }
                }

                // If no previous cheque found, skip auto-increment
                if (string.IsNullOrEmpty(lastChequeNo)) return;

                // Calculate the next cheque number that SHOULD come after lastChequeNo
                string expectedNextCheque = IncrementChequeNumber(lastChequeNo);
                if (expectedNextCheque == null) return; // Can't increment this format

                // Only use it if it exists in the target row's dropdown
                // (It might not exist if there are gaps in the chequebook, e.g., 1-3, 6-10)
                var cell = dgv.Rows[targetRow].Cells["ChequeNo"] as DataGridViewComboBoxCell;
                // The row keeps its current value when the expected number is missing from its own
                // list, including when that list is empty.
                if (cell != null && cell.Items.Contains(expectedNextCheque))
                {
                    cell.Value = expectedNextCheque;
                }
            }
            catch { }
        }

        /// <summary>
        /// Increments a cheque number, preserving leading zeros.
        /// E.g., "00001" -> "00002", "00100" -> "00101"
        /// </summary>
        private string IncrementChequeNumber(string chequeNo)
        {
            // Null or empty input gives null, and callers then keep their fallback.
            if (string.IsNullOrEmpty(chequeNo))
                return null;

            // Try to parse as number first
            if (long.TryParse(chequeNo, out long num))
            {
                // Simple numeric increment, preserve leading zeros
                return (num + 1).ToString().PadLeft(chequeNo.Length, '0');
            }

            // If not pure numeric, find trailing number and increment that
            int lastDigitIndex = -1;
            // Walks left from the end while characters are digits, leaving lastDigitIndex at the
            // start of the trailing digit run. Example: "AB0123" gives index 2, prefix "AB" and
            // numPart "0123", which becomes "AB0124".
            for (int i = chequeNo.Length - 1; i >= 0; i--)
            {
                if (char.IsDigit(chequeNo[i]))
                    lastDigitIndex = i;
                else
                    break;
            }

            if (lastDigitIndex >= 0)
            {
                string prefix = chequeNo.Substring(0, lastDigitIndex);
                string numPart = chequeNo.Substring(lastDigitIndex);

                if (long.TryParse(numPart, out num))
                {
                    // PadLeft only adds zeros and never trims, so a carry makes the string longer:
                    // "X999" becomes "X1000", just as "999" alone becomes "1000".
                    return prefix + (num + 1).ToString().PadLeft(numPart.Length, '0');
                }
            }

            // Reached when there is no trailing digit, as in "12A", or when the digit run is too
            // long to parse as a long.
            return null; // Can't increment this format
        }

        #endregion

        #region Execute Batch Print

        /// <summary>
        /// Prints the collected rows one by one on the UI thread after a confirmation prompt. The
        /// add, delete, import and print buttons are disabled meanwhile, and Application.DoEvents
        /// lets the bar, labels and status cells repaint between cheques. The loop ends after the
        /// last row or when the user answers No to a prompt; a summary of printed, failed and
        /// skipped counts is shown either way.
        /// </summary>
        private void ExecuteBatchPrint(List<BatchRow> rows, bool isAdvanced, bool saveRecords)
        {
            var result = MessageBox.Show(
                "IMPORTANT: Have you verified your cheque alignment?\n\n" +
                "Batch printing will print " + rows.Count + " cheque(s).\n" +
                "If alignment is incorrect, ALL cheques will be misprinted.\n\n" +
                "Proceed with batch printing?",
                "Confirm Batch Print",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (result != DialogResult.Yes) return;

            _isPrinting = true;
            _abortPrint = false;
            SetPrintingState(true);

            // The bar shows i before each cheque and i + 1 after it, so with 4 rows it steps from
            // 0 to 4 and ends full.
            progressBar.Maximum = rows.Count;
            progressBar.Value = 0;
            progressBar.Visible = true;

            int printed = 0, failed = 0, skipped = 0;
            var activeGrid = isAdvanced ? (DataGridView)dgvAdvanced : dgvSimple;

            for (int i = 0; i < rows.Count; i++)
            {
                if (_abortPrint) break;

                var row = rows[i];

                // Find the corresponding grid row (accounting for empty/blank rows)
                int gridRowIdx = FindGridRowIndex(activeGrid, i);

                // gridRowIdx comes from FindGridRowIndex, which counts non-blank grid rows the way
                // the Collect methods do. It points at the row this BatchRow was read from as long
                // as the grid has not been edited since collection; -1 skips the selection and
                // status updates.
                lblProgress.Text = string.Format("Printing {0} of {1}...", i + 1, rows.Count);
                lblStatus.Text = "Payee: " + row.Payee + " | Amount: " + row.Amount;
                progressBar.Value = i;
                // Processes pending window messages so the labels and bar repaint before the print
                // call runs.
                Application.DoEvents();

                // Select the current row in the grid
                if (gridRowIdx >= 0 && gridRowIdx < activeGrid.Rows.Count)
                {
                    activeGrid.ClearSelection();
                    activeGrid.Rows[gridRowIdx].Selected = true;
                    // Scrolls so the row being printed is the first visible row.
                    activeGrid.FirstDisplayedScrollingRowIndex = gridRowIdx; // Scroll to row
                }

                // Each cheque is printed synchronously, and the result sets the status text,
                // colour and counters. Any value other than Success or Failed counts as Skipped.
                var printResult = BatchPrintEngine.PrintSingleCheque(
                    _mainForm, row, saveRecords, isAdvanced);

                string statusText;
                Color statusColor;

                switch (printResult)
                {
                    case BatchPrintEngine.PrintResult.Success:
                        statusText = "Printed";
                        statusColor = Color.FromArgb(0, 128, 0); // Green
                        printed++;
                        break;
                    case BatchPrintEngine.PrintResult.Failed:
                        statusText = "Failed";
                        statusColor = Color.Red;
                        failed++;
                        break;
                    default:
                        statusText = "Skipped";
                        statusColor = Color.Gray;
                        skipped++;
                        break;
                }

                // Update Print Status column
                if (gridRowIdx >= 0 && gridRowIdx < activeGrid.Rows.Count)
                {
                    activeGrid.Rows[gridRowIdx].Cells["PrintStatus"].Value = statusText;
                    activeGrid.Rows[gridRowIdx].Cells["PrintStatus"].Style.ForeColor = statusColor;
                    activeGrid.Rows[gridRowIdx].Cells["PrintStatus"].Style.Font =
                        new Font("Segoe UI Semibold", 9, FontStyle.Bold);
                }

                progressBar.Value = i + 1;
                Application.DoEvents();

                // Asks before the next cheque only after a success, only when it is not the last
                // row, and only when chkDontAskContinue is unticked. Skipped cheques never prompt;
                // failures prompt below regardless of the checkbox.
                if (!chkDontAskContinue.Checked && i < rows.Count - 1 && printResult == BatchPrintEngine.PrintResult.Success)
                {
                    var ask = MessageBox.Show(
                        string.Format("Cheque {0} of {1} printed for '{2}'.\n\nPrint next?", i + 1, rows.Count, row.Payee),
                        "Continue", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (ask != DialogResult.Yes)
                    {
                        _abortPrint = true;
                        break;
                    }
                }

                if (printResult == BatchPrintEngine.PrintResult.Failed)
                {
                    var ask = MessageBox.Show(
                        string.Format("Cheque {0} failed for '{1}'.\n\nContinue?", i + 1, row.Payee),
                        "Failed", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (ask != DialogResult.Yes)
                    {
                        _abortPrint = true;
                        break;
                    }
                }
            }

            // Buttons are re-enabled and the bar filled even when the loop stopped early.
            _isPrinting = false;
            SetPrintingState(false);
            progressBar.Value = progressBar.Maximum;
            lblProgress.Text = string.Format("Done — {0} printed, {1} failed, {2} skipped", printed, failed, skipped);
            lblStatus.Text = "";
            // The Failed and Skipped lines appear only when non-zero, and a warning icon is used
            // when any cheque failed.
            MessageBox.Show(
                string.Format("Batch printing completed.\n\nPrinted: {0}", printed) +
                (failed > 0 ? string.Format("\nFailed: {0}", failed) : "") +
                (skipped > 0 ? string.Format("\nSkipped: {0}", skipped) : "") +
                (_abortPrint ? "\n\n(Stopped early)" : ""),
                "Complete", MessageBoxButtons.OK, failed > 0 ? MessageBoxIcon.Warning : MessageBoxIcon.Information);
        }

        /// <summary>
        /// Maps a position in the collected batch back to a grid index by skipping the placeholder
        /// and rows where both Bank and Payee are blank. Example: grid rows [data, blank, data] map
        /// batch index 1 to grid row 2. Returns -1 when there are fewer than batchIndex + 1 data
        /// rows.
        /// </summary>
        private int FindGridRowIndex(DataGridView dgv, int batchIndex)
        {
            int dataRowCount = 0;
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                if (dgv.Rows[i].IsNewRow) continue;
                if (string.IsNullOrWhiteSpace(dgv.Rows[i].Cells["Bank"].Value?.ToString())
                    && string.IsNullOrWhiteSpace(dgv.Rows[i].Cells["Payee"].Value?.ToString())) continue;
                if (dataRowCount == batchIndex) return i;
                dataRowCount++;
            }
            return -1;
        }

        /// <summary>
        /// Toggles the add, delete, import and print buttons of both tabs and relabels both print
        /// buttons. Clear All, Export Template and the grids are not touched.
        /// </summary>
        private void SetPrintingState(bool isPrinting)
        {
            btnSimpleAddRow.Enabled = !isPrinting;
            btnSimpleDeleteRow.Enabled = !isPrinting;
            btnSimpleImport.Enabled = !isPrinting;
            btnSimplePrint.Enabled = !isPrinting;
            btnAdvAddRow.Enabled = !isPrinting;
            btnAdvDeleteRow.Enabled = !isPrinting;
            btnAdvImport.Enabled = !isPrinting;
            btnAdvPrint.Enabled = !isPrinting;
            btnSimplePrint.Text = isPrinting ? "Printing..." : "Print All";
            btnAdvPrint.Text = isPrinting ? "Printing..." : "Print All";
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the components container when present, then the base form and its child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the fixed controls: the header panel, the tab control with its
        /// Simple, Advanced and How To Use pages, and the bottom status bar. It also wires the
        /// button Click handlers and the Load handler. Grid columns and the Fast Entry checkbox are
        /// created in BatchPrintForm_Load, not here. The form adds tabControl, panelStatus and
        /// panelTop in that order, so the Top and Bottom panels dock before the tab control fills
        /// the rest. The window opens maximized with a 900 × 500 minimum size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchPrintForm));
            this.tabControl = new TabControl();
            this.tabSimple = new TabPage();
            this.dgvSimple = new DataGridView();
            this.panelSimpleButtons = new Panel();
            this.btnSimpleAddRow = new Button();
            this.btnSimpleDeleteRow = new Button();
            this.btnSimpleImport = new Button();
            this.btnSimpleExportTemplate = new Button();
            this.btnSimpleClear = new Button();
            this.btnSimplePrint = new Button();
            this.tabAdvanced = new TabPage();
            this.dgvAdvanced = new DataGridView();
            this.panelAdvancedTop = new Panel();
            this.panelAdvOptions = new Panel();
            this.chkAdvSaveRecords = new CheckBox();
            this.btnAdvPrint = new Button();
            this.panelAdvButtons = new Panel();
            this.btnAdvAddRow = new Button();
            this.btnAdvDeleteRow = new Button();
            this.btnAdvImport = new Button();
            this.btnAdvExportTemplate = new Button();
            this.btnAdvClear = new Button();
            this.tabTutorial = new TabPage();
            this.rtbTutorial = new RichTextBox();
            this.panelTop = new Panel();
            this.lblTitle = new Label();
            this.lblSubtitle = new Label();
            this.panelStatus = new Panel();
            this.lblProgress = new Label();
            this.progressBar = new ProgressBar();
            this.lblStatus = new Label();
            this.chkDontAskContinue = new CheckBox();

            this.tabControl.SuspendLayout();
            this.tabSimple.SuspendLayout();
            ((ISupportInitialize)(this.dgvSimple)).BeginInit();
            this.panelSimpleButtons.SuspendLayout();
            this.tabAdvanced.SuspendLayout();
            ((ISupportInitialize)(this.dgvAdvanced)).BeginInit();
            this.panelAdvancedTop.SuspendLayout();
            this.panelAdvOptions.SuspendLayout();
            this.panelAdvButtons.SuspendLayout();
            this.tabTutorial.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelStatus.SuspendLayout();
            this.SuspendLayout();

            // tabControl
            this.tabControl.Controls.Add(this.tabSimple);
            this.tabControl.Controls.Add(this.tabAdvanced);
            this.tabControl.Controls.Add(this.tabTutorial);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.tabControl.Location = new System.Drawing.Point(0, 65);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(12, 4);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1200, 590);
            this.tabControl.TabIndex = 0;

            // tabSimple
            this.tabSimple.Controls.Add(this.dgvSimple);
            this.tabSimple.Controls.Add(this.panelSimpleButtons);
            this.tabSimple.Location = new System.Drawing.Point(4, 28);
            this.tabSimple.Name = "tabSimple";
            this.tabSimple.Padding = new Padding(8);
            this.tabSimple.Size = new System.Drawing.Size(1192, 558);
            this.tabSimple.TabIndex = 0;
            this.tabSimple.Text = "  Simple Batch Print  ";

            // dgvSimple
            this.dgvSimple.BackgroundColor = Color.White;
            this.dgvSimple.BorderStyle = BorderStyle.Fixed3D;
            this.dgvSimple.Dock = DockStyle.Fill;
            this.dgvSimple.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.dgvSimple.Location = new System.Drawing.Point(8, 53);
            this.dgvSimple.Name = "dgvSimple";
            this.dgvSimple.RowHeadersWidth = 30;
            this.dgvSimple.RowTemplate.Height = 28;
            this.dgvSimple.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvSimple.Size = new System.Drawing.Size(1176, 497);
            this.dgvSimple.TabIndex = 0;

            // panelSimpleButtons
            this.panelSimpleButtons.Controls.Add(this.btnSimpleAddRow);
            this.panelSimpleButtons.Controls.Add(this.btnSimpleDeleteRow);
            this.panelSimpleButtons.Controls.Add(this.btnSimpleImport);
            this.panelSimpleButtons.Controls.Add(this.btnSimpleExportTemplate);
            this.panelSimpleButtons.Controls.Add(this.btnSimpleClear);

            this.lblSimpleTip = new Label();
            this.lblSimpleTip.Font = new System.Drawing.Font("Segoe UI", 8.5F, FontStyle.Italic);
            this.lblSimpleTip.ForeColor = Color.FromArgb(120, 120, 120);
            this.lblSimpleTip.Location = new System.Drawing.Point(695, 13);
            this.lblSimpleTip.AutoSize = true;
            this.lblSimpleTip.Text = "Tip: Right-click a row to Duplicate, Fill Down, or Delete";
            this.panelSimpleButtons.Controls.Add(this.lblSimpleTip);

            this.panelSimpleButtons.Controls.Add(this.btnSimplePrint);
            this.panelSimpleButtons.Dock = DockStyle.Top;
            this.panelSimpleButtons.Location = new System.Drawing.Point(8, 8);
            this.panelSimpleButtons.Name = "panelSimpleButtons";
            this.panelSimpleButtons.Size = new System.Drawing.Size(1176, 45);
            this.panelSimpleButtons.Padding = new Padding(3);
            this.panelSimpleButtons.TabIndex = 1;

            // btn Simple Add Row
            this.btnSimpleAddRow.BackColor = Color.FromArgb(230, 240, 230);
            this.btnSimpleAddRow.FlatAppearance.BorderColor = Color.FromArgb(0, 100, 0);
            this.btnSimpleAddRow.FlatStyle = FlatStyle.Flat;
            this.btnSimpleAddRow.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSimpleAddRow.ForeColor = Color.FromArgb(0, 100, 0);
            this.btnSimpleAddRow.Location = new System.Drawing.Point(6, 6);
            this.btnSimpleAddRow.Name = "btnSimpleAddRow";
            this.btnSimpleAddRow.Size = new System.Drawing.Size(90, 32);
            this.btnSimpleAddRow.TabIndex = 0;
            this.btnSimpleAddRow.Text = "+ Add Row";
            this.btnSimpleAddRow.UseVisualStyleBackColor = false;
            this.btnSimpleAddRow.Click += btnSimpleAddRow_Click;

            // btn Simple Delete Row
            this.btnSimpleDeleteRow.BackColor = Color.FromArgb(245, 225, 225);
            this.btnSimpleDeleteRow.FlatAppearance.BorderColor = Color.FromArgb(160, 0, 0);
            this.btnSimpleDeleteRow.FlatStyle = FlatStyle.Flat;
            this.btnSimpleDeleteRow.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSimpleDeleteRow.ForeColor = Color.FromArgb(160, 0, 0);
            this.btnSimpleDeleteRow.Location = new System.Drawing.Point(100, 6);
            this.btnSimpleDeleteRow.Name = "btnSimpleDeleteRow";
            this.btnSimpleDeleteRow.Size = new System.Drawing.Size(95, 32);
            this.btnSimpleDeleteRow.TabIndex = 1;
            this.btnSimpleDeleteRow.Text = "Delete Row";
            this.btnSimpleDeleteRow.UseVisualStyleBackColor = false;
            this.btnSimpleDeleteRow.Click += btnDeleteRow_Click;

            // btn Simple Import
            this.btnSimpleImport.BackColor = Color.FromArgb(230, 235, 245);
            this.btnSimpleImport.FlatAppearance.BorderColor = Color.FromArgb(40, 60, 110);
            this.btnSimpleImport.FlatStyle = FlatStyle.Flat;
            this.btnSimpleImport.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSimpleImport.ForeColor = Color.FromArgb(40, 60, 110);
            this.btnSimpleImport.Location = new System.Drawing.Point(210, 6);
            this.btnSimpleImport.Name = "btnSimpleImport";
            this.btnSimpleImport.Size = new System.Drawing.Size(105, 32);
            this.btnSimpleImport.TabIndex = 2;
            this.btnSimpleImport.Text = "Import Excel";
            this.btnSimpleImport.UseVisualStyleBackColor = false;
            this.btnSimpleImport.Click += btnSimpleImport_Click;

            // btn Simple Export Template
            this.btnSimpleExportTemplate.BackColor = Color.FromArgb(235, 235, 235);
            this.btnSimpleExportTemplate.FlatAppearance.BorderColor = Color.FromArgb(150, 150, 150);
            this.btnSimpleExportTemplate.FlatStyle = FlatStyle.Flat;
            this.btnSimpleExportTemplate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSimpleExportTemplate.ForeColor = Color.FromArgb(80, 80, 80);
            this.btnSimpleExportTemplate.Location = new System.Drawing.Point(319, 6);
            this.btnSimpleExportTemplate.Name = "btnSimpleExportTemplate";
            this.btnSimpleExportTemplate.Size = new System.Drawing.Size(115, 32);
            this.btnSimpleExportTemplate.TabIndex = 3;
            this.btnSimpleExportTemplate.Text = "Export Template";
            this.btnSimpleExportTemplate.UseVisualStyleBackColor = false;
            this.btnSimpleExportTemplate.Click += btnExportTemplate_Click;

            // btn Simple Clear
            this.btnSimpleClear.BackColor = Color.FromArgb(235, 235, 235);
            this.btnSimpleClear.FlatAppearance.BorderColor = Color.FromArgb(150, 150, 150);
            this.btnSimpleClear.FlatStyle = FlatStyle.Flat;
            this.btnSimpleClear.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnSimpleClear.ForeColor = Color.FromArgb(80, 80, 80);
            this.btnSimpleClear.Location = new System.Drawing.Point(438, 6);
            this.btnSimpleClear.Name = "btnSimpleClear";
            this.btnSimpleClear.Size = new System.Drawing.Size(80, 32);
            this.btnSimpleClear.TabIndex = 4;
            this.btnSimpleClear.Text = "Clear All";
            this.btnSimpleClear.UseVisualStyleBackColor = false;
            this.btnSimpleClear.Click += btnClear_Click;

            // btn Simple Print All
            this.btnSimplePrint.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.btnSimplePrint.BackColor = Color.FromArgb(0, 100, 0);
            this.btnSimplePrint.FlatAppearance.BorderColor = Color.FromArgb(0, 80, 0);
            this.btnSimplePrint.FlatStyle = FlatStyle.Flat;
            this.btnSimplePrint.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.btnSimplePrint.ForeColor = Color.White;
            this.btnSimplePrint.Location = new System.Drawing.Point(535, 6);
            this.btnSimplePrint.Name = "btnSimplePrint";
            this.btnSimplePrint.Size = new System.Drawing.Size(140, 32);
            this.btnSimplePrint.TabIndex = 5;
            this.btnSimplePrint.Text = "Print All";
            this.btnSimplePrint.UseVisualStyleBackColor = false;
            this.btnSimplePrint.Click += btnPrintAll_Click;

            // tabAdvanced
            this.tabAdvanced.Controls.Add(this.dgvAdvanced);
            this.tabAdvanced.Controls.Add(this.panelAdvancedTop);
            this.tabAdvanced.Location = new System.Drawing.Point(4, 28);
            this.tabAdvanced.Name = "tabAdvanced";
            this.tabAdvanced.Padding = new Padding(8);
            this.tabAdvanced.Size = new System.Drawing.Size(192, 68);
            this.tabAdvanced.TabIndex = 1;
            this.tabAdvanced.Text = "  Advanced Batch Print  ";

            // dgvAdvanced
            this.dgvAdvanced.BackgroundColor = Color.White;
            this.dgvAdvanced.BorderStyle = BorderStyle.Fixed3D;
            this.dgvAdvanced.Dock = DockStyle.Fill;
            this.dgvAdvanced.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.dgvAdvanced.Location = new System.Drawing.Point(8, 88);
            this.dgvAdvanced.Name = "dgvAdvanced";
            this.dgvAdvanced.RowHeadersWidth = 30;
            this.dgvAdvanced.RowTemplate.Height = 28;
            this.dgvAdvanced.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvAdvanced.Size = new System.Drawing.Size(176, 0);
            this.dgvAdvanced.TabIndex = 0;

            // panelAdvancedTop
            this.panelAdvancedTop.Controls.Add(this.panelAdvOptions);
            this.panelAdvancedTop.Controls.Add(this.panelAdvButtons);
            this.panelAdvancedTop.Dock = DockStyle.Top;
            this.panelAdvancedTop.Location = new System.Drawing.Point(8, 8);
            this.panelAdvancedTop.Name = "panelAdvancedTop";
            this.panelAdvancedTop.Size = new System.Drawing.Size(176, 80);
            this.panelAdvancedTop.TabIndex = 1;

            // panelAdvOptions
            this.panelAdvOptions.Controls.Add(this.chkAdvSaveRecords);

            this.lblAdvTip = new Label();
            this.lblAdvTip.Font = new System.Drawing.Font("Segoe UI", 8.5F, FontStyle.Italic);
            this.lblAdvTip.ForeColor = Color.FromArgb(120, 120, 120);
            this.lblAdvTip.Location = new System.Drawing.Point(690, 10);
            this.lblAdvTip.AutoSize = true;
            this.lblAdvTip.Text = "Tip: Right-click a row to Duplicate, Fill Down, or Delete";
            this.panelAdvOptions.Controls.Add(this.lblAdvTip);

            this.panelAdvButtons.Controls.Add(this.btnAdvPrint);

            this.panelAdvOptions.Dock = DockStyle.Top;
            this.panelAdvOptions.Location = new System.Drawing.Point(0, 40);
            this.panelAdvOptions.Name = "panelAdvOptions";
            this.panelAdvOptions.Size = new System.Drawing.Size(176, 40);
            this.panelAdvOptions.Padding = new Padding(3);
            this.panelAdvOptions.TabIndex = 0;

            // chkAdvSaveRecords
            this.chkAdvSaveRecords.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.chkAdvSaveRecords.ForeColor = Color.FromArgb(0, 100, 0);
            this.chkAdvSaveRecords.Location = new System.Drawing.Point(6, 7);
            this.chkAdvSaveRecords.Name = "chkAdvSaveRecords";
            this.chkAdvSaveRecords.Size = new System.Drawing.Size(280, 26);
            this.chkAdvSaveRecords.TabIndex = 0;
            this.chkAdvSaveRecords.Text = "Save Records && Update Balance After Print";

            // btnAdvPrint
            this.btnAdvPrint.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            this.btnAdvPrint.BackColor = Color.FromArgb(0, 100, 0);
            this.btnAdvPrint.FlatAppearance.BorderColor = Color.FromArgb(0, 80, 0);
            this.btnAdvPrint.FlatStyle = FlatStyle.Flat;
            this.btnAdvPrint.Font = new System.Drawing.Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            this.btnAdvPrint.ForeColor = Color.White;
            this.btnAdvPrint.Location = new System.Drawing.Point(535, 5);
            this.btnAdvPrint.Name = "btnAdvPrint";
            this.btnAdvPrint.Size = new System.Drawing.Size(140, 30);
            this.btnAdvPrint.TabIndex = 1;
            this.btnAdvPrint.Text = "Print All";
            this.btnAdvPrint.UseVisualStyleBackColor = false;
            this.btnAdvPrint.Click += btnAdvPrintAll_Click;

            // panelAdvButtons (buttons inside advanced tab)
            this.panelAdvButtons.Controls.Add(this.btnAdvAddRow);
            this.panelAdvButtons.Controls.Add(this.btnAdvDeleteRow);
            this.panelAdvButtons.Controls.Add(this.btnAdvImport);
            this.panelAdvButtons.Controls.Add(this.btnAdvExportTemplate);
            this.panelAdvButtons.Controls.Add(this.btnAdvClear);
            this.panelAdvButtons.Dock = DockStyle.Top;
            this.panelAdvButtons.Location = new System.Drawing.Point(0, 0);
            this.panelAdvButtons.Name = "panelAdvButtons";
            this.panelAdvButtons.Size = new System.Drawing.Size(1176, 40);
            this.panelAdvButtons.Padding = new Padding(3, 3, 3, 0);
            this.panelAdvButtons.TabIndex = 1;

            // btn Advanced Add Row
            this.btnAdvAddRow.BackColor = Color.FromArgb(230, 240, 230);
            this.btnAdvAddRow.FlatAppearance.BorderColor = Color.FromArgb(0, 100, 0);
            this.btnAdvAddRow.FlatStyle = FlatStyle.Flat;
            this.btnAdvAddRow.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAdvAddRow.ForeColor = Color.FromArgb(0, 100, 0);
            this.btnAdvAddRow.Location = new System.Drawing.Point(6, 5);
            this.btnAdvAddRow.Name = "btnAdvAddRow";
            this.btnAdvAddRow.Size = new System.Drawing.Size(90, 30);
            this.btnAdvAddRow.TabIndex = 0;
            this.btnAdvAddRow.Text = "+ Add Row";
            this.btnAdvAddRow.UseVisualStyleBackColor = false;
            this.btnAdvAddRow.Click += btnAdvAddRow_Click;

            // btn Advanced Delete Row
            this.btnAdvDeleteRow.BackColor = Color.FromArgb(245, 225, 225);
            this.btnAdvDeleteRow.FlatAppearance.BorderColor = Color.FromArgb(160, 0, 0);
            this.btnAdvDeleteRow.FlatStyle = FlatStyle.Flat;
            this.btnAdvDeleteRow.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAdvDeleteRow.ForeColor = Color.FromArgb(160, 0, 0);
            this.btnAdvDeleteRow.Location = new System.Drawing.Point(100, 5);
            this.btnAdvDeleteRow.Name = "btnAdvDeleteRow";
            this.btnAdvDeleteRow.Size = new System.Drawing.Size(95, 30);
            this.btnAdvDeleteRow.TabIndex = 1;
            this.btnAdvDeleteRow.Text = "Delete Row";
            this.btnAdvDeleteRow.UseVisualStyleBackColor = false;
            this.btnAdvDeleteRow.Click += btnAdvDeleteRow_Click;

            // btn Advanced Import
            this.btnAdvImport.BackColor = Color.FromArgb(230, 235, 245);
            this.btnAdvImport.FlatAppearance.BorderColor = Color.FromArgb(40, 60, 110);
            this.btnAdvImport.FlatStyle = FlatStyle.Flat;
            this.btnAdvImport.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAdvImport.ForeColor = Color.FromArgb(40, 60, 110);
            this.btnAdvImport.Location = new System.Drawing.Point(210, 5);
            this.btnAdvImport.Name = "btnAdvImport";
            this.btnAdvImport.Size = new System.Drawing.Size(105, 30);
            this.btnAdvImport.TabIndex = 2;
            this.btnAdvImport.Text = "Import Excel";
            this.btnAdvImport.UseVisualStyleBackColor = false;
            this.btnAdvImport.Click += btnAdvImport_Click;

            // btn Advanced Export Template
            this.btnAdvExportTemplate.BackColor = Color.FromArgb(235, 235, 235);
            this.btnAdvExportTemplate.FlatAppearance.BorderColor = Color.FromArgb(150, 150, 150);
            this.btnAdvExportTemplate.FlatStyle = FlatStyle.Flat;
            this.btnAdvExportTemplate.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAdvExportTemplate.ForeColor = Color.FromArgb(80, 80, 80);
            this.btnAdvExportTemplate.Location = new System.Drawing.Point(319, 5);
            this.btnAdvExportTemplate.Name = "btnAdvExportTemplate";
            this.btnAdvExportTemplate.Size = new System.Drawing.Size(115, 30);
            this.btnAdvExportTemplate.TabIndex = 3;
            this.btnAdvExportTemplate.Text = "Export Template";
            this.btnAdvExportTemplate.UseVisualStyleBackColor = false;
            this.btnAdvExportTemplate.Click += btnAdvExportTemplate_Click;

            // btn Advanced Clear
            this.btnAdvClear.BackColor = Color.FromArgb(235, 235, 235);
            this.btnAdvClear.FlatAppearance.BorderColor = Color.FromArgb(150, 150, 150);
            this.btnAdvClear.FlatStyle = FlatStyle.Flat;
            this.btnAdvClear.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnAdvClear.ForeColor = Color.FromArgb(80, 80, 80);
            this.btnAdvClear.Location = new System.Drawing.Point(438, 5);
            this.btnAdvClear.Name = "btnAdvClear";
            this.btnAdvClear.Size = new System.Drawing.Size(80, 30);
            this.btnAdvClear.TabIndex = 4;
            this.btnAdvClear.Text = "Clear All";
            this.btnAdvClear.UseVisualStyleBackColor = false;
            this.btnAdvClear.Click += btnAdvClear_Click;

            // tabTutorial
            this.tabTutorial.Controls.Add(this.rtbTutorial);
            this.tabTutorial.Location = new System.Drawing.Point(4, 28);
            this.tabTutorial.Name = "tabTutorial";
            this.tabTutorial.Padding = new Padding(15);
            this.tabTutorial.Size = new System.Drawing.Size(192, 68);
            this.tabTutorial.TabIndex = 2;
            this.tabTutorial.Text = "  How To Use  ";

            // rtbTutorial
            this.rtbTutorial.BackColor = Color.White;
            this.rtbTutorial.BorderStyle = BorderStyle.None;
            this.rtbTutorial.Dock = DockStyle.Fill;
            this.rtbTutorial.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this.rtbTutorial.Location = new System.Drawing.Point(15, 15);
            this.rtbTutorial.Name = "rtbTutorial";
            this.rtbTutorial.ReadOnly = true;
            this.rtbTutorial.Size = new System.Drawing.Size(162, 38);
            this.rtbTutorial.TabIndex = 0;
            this.rtbTutorial.Text = "";

            // panelTop
            this.panelTop.BackColor = Color.FromArgb(139, 0, 0);
            this.panelTop.Controls.Add(this.lblTitle);
            this.panelTop.Controls.Add(this.lblSubtitle);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(1200, 65);
            this.panelTop.TabIndex = 2;

            // lblTitle
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Segoe UI Semibold", 16F, FontStyle.Bold);
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new System.Drawing.Point(20, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(237, 30);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Batch Cheque Printing";

            // lblSubtitle
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblSubtitle.ForeColor = Color.FromArgb(220, 200, 200);
            this.lblSubtitle.Location = new System.Drawing.Point(22, 40);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(403, 15);
            this.lblSubtitle.TabIndex = 1;
            this.lblSubtitle.Text = "Print multiple cheques at once — enter data manually or import from Excel";

            // panelStatus
            this.panelStatus.BackColor = Color.FromArgb(245, 245, 245);
            this.panelStatus.BorderStyle = BorderStyle.FixedSingle;
            this.panelStatus.Controls.Add(this.lblProgress);
            this.panelStatus.Controls.Add(this.progressBar);
            this.panelStatus.Controls.Add(this.lblStatus);
            this.panelStatus.Controls.Add(this.chkDontAskContinue);
            this.panelStatus.Dock = DockStyle.Bottom;
            this.panelStatus.Location = new System.Drawing.Point(0, 655);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(1200, 45);
            this.panelStatus.Padding = new Padding(10, 5, 10, 5);
            this.panelStatus.TabIndex = 1;

            // lblProgress
            this.lblProgress.Font = new System.Drawing.Font("Segoe UI Semibold", 9.5F);
            this.lblProgress.ForeColor = Color.FromArgb(139, 0, 0);
            this.lblProgress.Location = new System.Drawing.Point(12, 8);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(200, 28);
            this.lblProgress.TabIndex = 0;
            this.lblProgress.Text = "Ready";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // progressBar
            this.progressBar.Location = new System.Drawing.Point(220, 10);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(250, 22);
            this.progressBar.Style = ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 1;
            this.progressBar.Visible = false;

            // lblStatus
            this.lblStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblStatus.ForeColor = Color.FromArgb(80, 80, 80);
            this.lblStatus.Location = new System.Drawing.Point(480, 8);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(300, 28);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // chkDontAskContinue
            this.chkDontAskContinue.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.chkDontAskContinue.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.chkDontAskContinue.Location = new System.Drawing.Point(920, 8);
            this.chkDontAskContinue.Name = "chkDontAskContinue";
            this.chkDontAskContinue.Size = new System.Drawing.Size(260, 28);
            this.chkDontAskContinue.TabIndex = 3;
            this.chkDontAskContinue.Text = "Don't ask to continue between cheques";

            // BatchPrintForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1200, 700);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.panelTop);
            this.Font = new System.Drawing.Font("Segoe UI", 9.5F);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(900, 500);
            this.Name = "BatchPrintForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Batch Cheque Printing";
            this.WindowState = FormWindowState.Maximized;
            this.Load += BatchPrintForm_Load;

            this.tabControl.ResumeLayout(false);
            this.tabSimple.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvSimple)).EndInit();
            this.panelSimpleButtons.ResumeLayout(false);
            this.tabAdvanced.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvAdvanced)).EndInit();
            this.panelAdvancedTop.ResumeLayout(false);
            this.panelAdvOptions.ResumeLayout(false);
            this.panelAdvButtons.ResumeLayout(false);
            this.tabTutorial.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
