/*
 * A modal dialog for the list of separator symbols of a delimited file. Callers preset and read the
 * symbols through SeparatorSymbols. The list shows each symbol as pnlImportDelimitedFile names it;
 * the combo offers the symbols of its SymbolTable, and any other character can be typed. Add puts
 * the combo's symbol at the end of the list unless it is there already; Remove takes the selected
 * symbol out.
 */
namespace GALVETIX.Common.DataLoader
{
    using System;
    using System.Windows.Forms;

    using GALVETIX.Common.GUI.Controls;
    using GALVETIX.Common.GUI.Dialogs;
    using GALVETIX.Common.Mapper;

    /// <summary>
    /// Allows the user to choose the separator symbols of delimited data
    /// </summary>
    public class dlgSeparatorSymbols : baseDialog
    {
        private Label lblSymbol;
        private baseComboBoxWithEditableValue cmbSymbol;
        private baseButton btnAdd;
        private Label lblSymbols;
        private ListBox lstSymbols;
        private baseButton btnRemove;
        private baseButton btnOk;
        private baseButton btnCancel;

        /// <summary>
        /// The symbols in the order of the list
        /// </summary>
        private string _symbols = string.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        public dlgSeparatorSymbols()
        {
            InitializeComponent();

            foreach (pnlImportDelimitedFile.SymbolsStruct symbol in pnlImportDelimitedFile.SymbolTable)
            {
                cmbSymbol.Items.Add(pnlImportDelimitedFile.TranslateSymbol(symbol.Character));
            }
        }

        /// <summary>
        /// Logger used for the messages of this dialog
        /// </summary>
        public Logger.Logging.Helpers.FileLoggerHelper Logger { get; set; } = null;

        /// <summary>
        /// Separator symbols
        /// </summary>
        public string SeparatorSymbols
        {
            get => _symbols;

            set
            {
                _symbols = value;
                lstSymbols.Items.Clear();
                foreach (char c in _symbols)
                {
                    lstSymbols.Items.Add(pnlImportDelimitedFile.TranslateSymbol(c));
                }
            }
        }

        /// <summary>
        /// Creates and lays out the controls of the dialog
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgSeparatorSymbols));
            this.lblSymbol = new Label();
            this.cmbSymbol = new baseComboBoxWithEditableValue();
            this.btnAdd = new baseButton();
            this.lblSymbols = new Label();
            this.lstSymbols = new ListBox();
            this.btnRemove = new baseButton();
            this.btnOk = new baseButton();
            this.btnCancel = new baseButton();
            this.SuspendLayout();
            //
            // lblSymbol
            //
            resources.ApplyResources(this.lblSymbol, "lblSymbol");
            this.lblSymbol.Name = "lblSymbol";
            //
            // cmbSymbol
            //
            resources.ApplyResources(this.cmbSymbol, "cmbSymbol");
            this.cmbSymbol.Name = "cmbSymbol";
            //
            // btnAdd
            //
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            //
            // lblSymbols
            //
            resources.ApplyResources(this.lblSymbols, "lblSymbols");
            this.lblSymbols.Name = "lblSymbols";
            //
            // lstSymbols
            //
            resources.ApplyResources(this.lstSymbols, "lstSymbols");
            this.lstSymbols.Name = "lstSymbols";
            //
            // btnRemove
            //
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            //
            // btnOk
            //
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Name = "btnOk";
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            //
            // dlgSeparatorSymbols
            //
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lblSymbol);
            this.Controls.Add(this.cmbSymbol);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblSymbols);
            this.Controls.Add(this.lstSymbols);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "dlgSeparatorSymbols";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Add clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (cmbSymbol.Text.Length == 0)
            {
                return;
            }

            // A text of the table stands for its symbol, any other text for its first character.
            char symbol = pnlImportDelimitedFile.FindText(cmbSymbol.Text);
            string text = pnlImportDelimitedFile.TranslateSymbol(symbol);
            if (_symbols.IndexOf(symbol) >= 0)
            {
                LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ADDED_SYMBOL_TWICE, text);
                baseMessageBox.Show(this, GlobalFunctions.AssemblyResourceManager.GetString("errorDuplicateSymbol"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmbSymbol.SelectAll();
                cmbSymbol.Focus();
            }
            else
            {
                _symbols += symbol;
                lstSymbols.Items.Add(text);
                LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ADDED_SYMBOL, text);
            }
        }

        /// <summary>
        /// Remove clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            int index = lstSymbols.SelectedIndex;
            if (index < 0)
            {
                return;
            }

            LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.REMOVED_SYMBOL, lstSymbols.Items[index]);
            _symbols = _symbols.Remove(index, 1);
            lstSymbols.Items.RemoveAt(index);
        }
    }
}
