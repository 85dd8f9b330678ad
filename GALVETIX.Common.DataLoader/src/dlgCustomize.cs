/*
 * A modal dialog for choosing the decimal separator and the digit-grouping separator as text in
 * two editable combo boxes. Callers preset and read the choices through NumberDecimalSeparator and
 * NumberGroupSeparator. Each selection, validation and load rebuilds a read-only sample number
 * from the current texts. A combo is checked when it loses focus: it may not be empty or start
 * with a digit. OK checks that the two separators differ, and sets DialogResult only when they do.
 */
namespace GALVETIX.Common.DataLoader
{
    using System;
    using System.Windows.Forms;

    using GALVETIX.Common.DataParser;
    using GALVETIX.Common.GUI.Controls;
    using GALVETIX.Common.GUI.Dialogs;
    using GALVETIX.Common.Mapper;
    using GALVETIX.Common.Utils;

    /// <summary>
    /// Allows the user to set the decimal and digit separators of numbers
    /// </summary>
    public class dlgCustomize : baseDialog
    {
        /// <summary>
        /// Example
        /// </summary>
        private const string cszSampleFormat = "123{0}456{1}789{2}00";

        private baseButton btnHelp;
        /// <summary>
        /// Help button. Its Click goes through btnHelp_Click into OnHelpRequested, so pressing it
        /// and pressing F1 both log the help keyword the same way.
        /// </summary>
        private baseButton btnOk;
        /// <summary>
        /// OK button, set as the form's AcceptButton, so Enter also runs btnOk_Click. It has no
        /// DialogResult of its own, so the form closes only when btnOk_Click assigns
        /// DialogResult.OK after the same-symbol check passes.
        /// </summary>
        private baseButton btnCancel;
        /// <summary>
        /// Cancel button, set as CancelButton with DialogResult.Cancel and CausesValidation false.
        /// Clicking it closes the dialog without running Combo_Validating, even while a combo holds
        /// a rejected value.
        /// </summary>
        private baseComboBoxWithEditableValue cmbSeparator;
        /// <summary>
        /// Holds the decimal separator. NumberDecimalSeparator reads and writes its Text directly,
        /// so no separate field stores the value.
        /// </summary>
        private Label lblSeparator;
        private Label lblGroup;
        private baseComboBoxWithEditableValue cmbGroup;
        /// <summary>
        /// Holds the grouping separator. It shares all three event handlers with cmbSeparator, and
        /// the handlers tell the two apart only through sender.
        /// </summary>
        private basePanel pnlNumber;
        private Label lblNumber;
        private Label lblSampleNumber;
        /// <summary>
        /// Read-only preview that UpdateControls rewrites. It also carries the error icon for the
        /// case where both separators are the same.
        /// </summary>
        protected TextBox txtSampleNumber;
        private basePanel pnlNumberBottom;
        /// <summary>
        /// Shows the error icons beside the combos and the sample box. Key presses and new
        /// selections clear them again.
        /// </summary>
        private ErrorProvider errorRegionalOptions;
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default constructor
        /// </summary>
        public dlgCustomize()
        {
            // Must run first, because it creates the combos that the following lines fill; before
            // this call the control fields are null.
            InitializeComponent();

            // The lists are replaced after InitializeComponent, so these offers win over any items
            // it set. Because the combos are editable, the user can still type other symbols.
            cmbSeparator.Items.Clear();
            // Items are plain strings. Picking one puts that same string into the combo Text,
            // which is what the separator properties return.
            cmbSeparator.Items.Add(".");
            cmbSeparator.Items.Add(",");

            // Grouping also offers a space and an apostrophe, which the decimal list does not.
            cmbGroup.Items.Clear();
            cmbGroup.Items.Add(".");
            cmbGroup.Items.Add(",");
            // A space here would render the sample as "123 456 789.00" when the decimal separator
            // is ".".
            cmbGroup.Items.Add(" ");
            cmbGroup.Items.Add("'");
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only on explicit disposal, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The base call always runs, whatever the value of disposing, so the form's own
            // cleanup is never skipped.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Logger used for the messages of this dialog
        /// </summary>
        public Logger.Logging.Helpers.FileLoggerHelper Logger { get; set; } = null;

        /// <summary>
        /// Decimal number separator
        /// </summary>
        public string NumberDecimalSeparator
        {
            // Returns the live combo text without any check. The value has passed both the
            // per-combo checks and the equality check only after the dialog returns
            // DialogResult.OK.
            get => cmbSeparator.Text;

            set
            {
                // The assignment is made under a BooleanHolder on ResettingControls, the flag
                // Combo_PostponedSelectedIndexChanged checks to return early. A value set from
                // code is therefore neither logged as a user selection nor rendered at once.
                // Dialog Load renders it instead.
                using (BooleanHolder hldr = new BooleanHolder(ResettingControls))
                {
                    // The using block disposes the holder even if this assignment throws.
                    cmbSeparator.Text = value;
                }
            }
        }

        /// <summary>
        /// Digit separator
        /// </summary>
        public string NumberGroupSeparator
        {
            get => cmbGroup.Text;

            set
            {
                using (BooleanHolder hldr = new BooleanHolder(ResettingControls))
                {
                    // The value is not checked here, so a preset empty or digit-led text is caught
                    // only when the combo later loses focus.
                    cmbGroup.Text = value;
                }
            }
        }

        /// <summary>
        /// Creates and lays out the controls of the dialog
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(dlgCustomize));
            this.btnHelp = new baseButton();
            this.btnOk = new baseButton();
            this.btnCancel = new baseButton();
            this.cmbSeparator = new baseComboBoxWithEditableValue();
            this.lblSeparator = new Label();
            this.lblGroup = new Label();
            this.cmbGroup = new baseComboBoxWithEditableValue();
            this.pnlNumber = new basePanel();
            this.lblNumber = new Label();
            this.lblSampleNumber = new Label();
            this.txtSampleNumber = new TextBox();
            this.pnlNumberBottom = new basePanel();
            this.errorRegionalOptions = new ErrorProvider();
            this.SuspendLayout();
            //
            // btnHelp
            //
            this.btnHelp.AccessibleDescription = resources.GetString("btnHelp.AccessibleDescription");
            this.btnHelp.AccessibleName = resources.GetString("btnHelp.AccessibleName");
            this.btnHelp.Anchor = (AnchorStyles)resources.GetObject("btnHelp.Anchor");
            this.btnHelp.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnHelp.BackgroundImage");
            this.btnHelp.Dock = (DockStyle)resources.GetObject("btnHelp.Dock");
            this.btnHelp.Enabled = (bool)resources.GetObject("btnHelp.Enabled");
            this.errorRegionalOptions.SetError(this.btnHelp, resources.GetString("btnHelp.Error"));
            this.btnHelp.FlatStyle = (FlatStyle)resources.GetObject("btnHelp.FlatStyle");
            this.btnHelp.Font = (System.Drawing.Font)resources.GetObject("btnHelp.Font");
            this.baseHelpProvider.SetHelpKeyword(this.btnHelp, resources.GetString("btnHelp.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.btnHelp, (HelpNavigator)resources.GetObject("btnHelp.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.btnHelp, resources.GetString("btnHelp.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.btnHelp, (ErrorIconAlignment)resources.GetObject("btnHelp.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.btnHelp, (int)resources.GetObject("btnHelp.IconPadding"));
            this.btnHelp.Image = (System.Drawing.Image)resources.GetObject("btnHelp.Image");
            this.btnHelp.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnHelp.ImageAlign");
            this.btnHelp.ImageIndex = (int)resources.GetObject("btnHelp.ImageIndex");
            this.btnHelp.ImeMode = (ImeMode)resources.GetObject("btnHelp.ImeMode");
            this.btnHelp.Location = (System.Drawing.Point)resources.GetObject("btnHelp.Location");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RightToLeft = (RightToLeft)resources.GetObject("btnHelp.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.btnHelp, (bool)resources.GetObject("btnHelp.ShowHelp"));
            this.btnHelp.Size = (System.Drawing.Size)resources.GetObject("btnHelp.Size");
            this.btnHelp.TabIndex = (int)resources.GetObject("btnHelp.TabIndex");
            this.btnHelp.Text = resources.GetString("btnHelp.Text");
            this.btnHelp.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnHelp.TextAlign");
            this.btnHelp.Visible = (bool)resources.GetObject("btnHelp.Visible");
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            //
            // btnOk
            //
            this.btnOk.AccessibleDescription = resources.GetString("btnOk.AccessibleDescription");
            this.btnOk.AccessibleName = resources.GetString("btnOk.AccessibleName");
            this.btnOk.Anchor = (AnchorStyles)resources.GetObject("btnOk.Anchor");
            this.btnOk.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnOk.BackgroundImage");
            this.btnOk.Dock = (DockStyle)resources.GetObject("btnOk.Dock");
            this.btnOk.Enabled = (bool)resources.GetObject("btnOk.Enabled");
            this.errorRegionalOptions.SetError(this.btnOk, resources.GetString("btnOk.Error"));
            this.btnOk.FlatStyle = (FlatStyle)resources.GetObject("btnOk.FlatStyle");
            this.btnOk.Font = (System.Drawing.Font)resources.GetObject("btnOk.Font");
            this.baseHelpProvider.SetHelpKeyword(this.btnOk, resources.GetString("btnOk.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.btnOk, (HelpNavigator)resources.GetObject("btnOk.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.btnOk, resources.GetString("btnOk.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.btnOk, (ErrorIconAlignment)resources.GetObject("btnOk.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.btnOk, (int)resources.GetObject("btnOk.IconPadding"));
            this.btnOk.Image = (System.Drawing.Image)resources.GetObject("btnOk.Image");
            this.btnOk.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnOk.ImageAlign");
            this.btnOk.ImageIndex = (int)resources.GetObject("btnOk.ImageIndex");
            this.btnOk.ImeMode = (ImeMode)resources.GetObject("btnOk.ImeMode");
            this.btnOk.Location = (System.Drawing.Point)resources.GetObject("btnOk.Location");
            this.btnOk.Name = "btnOk";
            this.btnOk.RightToLeft = (RightToLeft)resources.GetObject("btnOk.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.btnOk, (bool)resources.GetObject("btnOk.ShowHelp"));
            this.btnOk.Size = (System.Drawing.Size)resources.GetObject("btnOk.Size");
            this.btnOk.TabIndex = (int)resources.GetObject("btnOk.TabIndex");
            this.btnOk.Text = resources.GetString("btnOk.Text");
            this.btnOk.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnOk.TextAlign");
            this.btnOk.Visible = (bool)resources.GetObject("btnOk.Visible");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            //
            // btnCancel
            //
            this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
            this.btnCancel.Anchor = (AnchorStyles)resources.GetObject("btnCancel.Anchor");
            this.btnCancel.BackgroundImage = (System.Drawing.Image)resources.GetObject("btnCancel.BackgroundImage");
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Dock = (DockStyle)resources.GetObject("btnCancel.Dock");
            this.btnCancel.Enabled = (bool)resources.GetObject("btnCancel.Enabled");
            this.errorRegionalOptions.SetError(this.btnCancel, resources.GetString("btnCancel.Error"));
            this.btnCancel.FlatStyle = (FlatStyle)resources.GetObject("btnCancel.FlatStyle");
            this.btnCancel.Font = (System.Drawing.Font)resources.GetObject("btnCancel.Font");
            this.baseHelpProvider.SetHelpKeyword(this.btnCancel, resources.GetString("btnCancel.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.btnCancel, (HelpNavigator)resources.GetObject("btnCancel.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.btnCancel, resources.GetString("btnCancel.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.btnCancel, (ErrorIconAlignment)resources.GetObject("btnCancel.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.btnCancel, (int)resources.GetObject("btnCancel.IconPadding"));
            this.btnCancel.Image = (System.Drawing.Image)resources.GetObject("btnCancel.Image");
            this.btnCancel.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnCancel.ImageAlign");
            this.btnCancel.ImageIndex = (int)resources.GetObject("btnCancel.ImageIndex");
            this.btnCancel.ImeMode = (ImeMode)resources.GetObject("btnCancel.ImeMode");
            this.btnCancel.Location = (System.Drawing.Point)resources.GetObject("btnCancel.Location");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = (RightToLeft)resources.GetObject("btnCancel.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.btnCancel, (bool)resources.GetObject("btnCancel.ShowHelp"));
            this.btnCancel.Size = (System.Drawing.Size)resources.GetObject("btnCancel.Size");
            this.btnCancel.TabIndex = (int)resources.GetObject("btnCancel.TabIndex");
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("btnCancel.TextAlign");
            this.btnCancel.Visible = (bool)resources.GetObject("btnCancel.Visible");
            //
            // cmbSeparator
            //
            this.cmbSeparator.AccessibleDescription = resources.GetString("cmbSeparator.AccessibleDescription");
            this.cmbSeparator.AccessibleName = resources.GetString("cmbSeparator.AccessibleName");
            this.cmbSeparator.Anchor = (AnchorStyles)resources.GetObject("cmbSeparator.Anchor");
            this.cmbSeparator.BackgroundImage = (System.Drawing.Image)resources.GetObject("cmbSeparator.BackgroundImage");
            this.cmbSeparator.Dock = (DockStyle)resources.GetObject("cmbSeparator.Dock");
            this.cmbSeparator.Enabled = (bool)resources.GetObject("cmbSeparator.Enabled");
            this.errorRegionalOptions.SetError(this.cmbSeparator, resources.GetString("cmbSeparator.Error"));
            this.cmbSeparator.Font = (System.Drawing.Font)resources.GetObject("cmbSeparator.Font");
            this.baseHelpProvider.SetHelpKeyword(this.cmbSeparator, resources.GetString("cmbSeparator.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.cmbSeparator, (HelpNavigator)resources.GetObject("cmbSeparator.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.cmbSeparator, resources.GetString("cmbSeparator.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.cmbSeparator, (ErrorIconAlignment)resources.GetObject("cmbSeparator.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.cmbSeparator, (int)resources.GetObject("cmbSeparator.IconPadding"));
            this.cmbSeparator.ImeMode = (ImeMode)resources.GetObject("cmbSeparator.ImeMode");
            this.cmbSeparator.IntegralHeight = (bool)resources.GetObject("cmbSeparator.IntegralHeight");
            this.cmbSeparator.ItemHeight = (int)resources.GetObject("cmbSeparator.ItemHeight");
            this.cmbSeparator.Location = (System.Drawing.Point)resources.GetObject("cmbSeparator.Location");
            this.cmbSeparator.MaxDropDownItems = (int)resources.GetObject("cmbSeparator.MaxDropDownItems");
            this.cmbSeparator.MaxLength = (int)resources.GetObject("cmbSeparator.MaxLength");
            this.cmbSeparator.Name = "cmbSeparator";
            this.cmbSeparator.RightToLeft = (RightToLeft)resources.GetObject("cmbSeparator.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.cmbSeparator, (bool)resources.GetObject("cmbSeparator.ShowHelp"));
            this.cmbSeparator.Size = (System.Drawing.Size)resources.GetObject("cmbSeparator.Size");
            this.cmbSeparator.TabIndex = (int)resources.GetObject("cmbSeparator.TabIndex");
            this.cmbSeparator.Tag = "";
            this.cmbSeparator.Text = resources.GetString("cmbSeparator.Text");
            this.cmbSeparator.Visible = (bool)resources.GetObject("cmbSeparator.Visible");
            this.cmbSeparator.KeyPress += new KeyPressEventHandler(this.Combo_KeyPress);
            this.cmbSeparator.Validating += new System.ComponentModel.CancelEventHandler(this.Combo_Validating);
            this.cmbSeparator.PostponedSelectedIndexChanged += new EventHandler(this.Combo_PostponedSelectedIndexChanged);
            //
            // lblSeparator
            //
            this.lblSeparator.AccessibleDescription = resources.GetString("lblSeparator.AccessibleDescription");
            this.lblSeparator.AccessibleName = resources.GetString("lblSeparator.AccessibleName");
            this.lblSeparator.Anchor = (AnchorStyles)resources.GetObject("lblSeparator.Anchor");
            this.lblSeparator.AutoSize = (bool)resources.GetObject("lblSeparator.AutoSize");
            this.lblSeparator.Dock = (DockStyle)resources.GetObject("lblSeparator.Dock");
            this.lblSeparator.Enabled = (bool)resources.GetObject("lblSeparator.Enabled");
            this.errorRegionalOptions.SetError(this.lblSeparator, resources.GetString("lblSeparator.Error"));
            this.lblSeparator.Font = (System.Drawing.Font)resources.GetObject("lblSeparator.Font");
            this.baseHelpProvider.SetHelpKeyword(this.lblSeparator, resources.GetString("lblSeparator.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblSeparator, (HelpNavigator)resources.GetObject("lblSeparator.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.lblSeparator, resources.GetString("lblSeparator.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.lblSeparator, (ErrorIconAlignment)resources.GetObject("lblSeparator.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.lblSeparator, (int)resources.GetObject("lblSeparator.IconPadding"));
            this.lblSeparator.Image = (System.Drawing.Image)resources.GetObject("lblSeparator.Image");
            this.lblSeparator.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblSeparator.ImageAlign");
            this.lblSeparator.ImageIndex = (int)resources.GetObject("lblSeparator.ImageIndex");
            this.lblSeparator.ImeMode = (ImeMode)resources.GetObject("lblSeparator.ImeMode");
            this.lblSeparator.Location = (System.Drawing.Point)resources.GetObject("lblSeparator.Location");
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.RightToLeft = (RightToLeft)resources.GetObject("lblSeparator.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.lblSeparator, (bool)resources.GetObject("lblSeparator.ShowHelp"));
            this.lblSeparator.Size = (System.Drawing.Size)resources.GetObject("lblSeparator.Size");
            this.lblSeparator.TabIndex = (int)resources.GetObject("lblSeparator.TabIndex");
            this.lblSeparator.Text = resources.GetString("lblSeparator.Text");
            this.lblSeparator.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblSeparator.TextAlign");
            this.lblSeparator.Visible = (bool)resources.GetObject("lblSeparator.Visible");
            //
            // lblGroup
            //
            this.lblGroup.AccessibleDescription = resources.GetString("lblGroup.AccessibleDescription");
            this.lblGroup.AccessibleName = resources.GetString("lblGroup.AccessibleName");
            this.lblGroup.Anchor = (AnchorStyles)resources.GetObject("lblGroup.Anchor");
            this.lblGroup.AutoSize = (bool)resources.GetObject("lblGroup.AutoSize");
            this.lblGroup.Dock = (DockStyle)resources.GetObject("lblGroup.Dock");
            this.lblGroup.Enabled = (bool)resources.GetObject("lblGroup.Enabled");
            this.errorRegionalOptions.SetError(this.lblGroup, resources.GetString("lblGroup.Error"));
            this.lblGroup.Font = (System.Drawing.Font)resources.GetObject("lblGroup.Font");
            this.baseHelpProvider.SetHelpKeyword(this.lblGroup, resources.GetString("lblGroup.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblGroup, (HelpNavigator)resources.GetObject("lblGroup.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.lblGroup, resources.GetString("lblGroup.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.lblGroup, (ErrorIconAlignment)resources.GetObject("lblGroup.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.lblGroup, (int)resources.GetObject("lblGroup.IconPadding"));
            this.lblGroup.Image = (System.Drawing.Image)resources.GetObject("lblGroup.Image");
            this.lblGroup.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblGroup.ImageAlign");
            this.lblGroup.ImageIndex = (int)resources.GetObject("lblGroup.ImageIndex");
            this.lblGroup.ImeMode = (ImeMode)resources.GetObject("lblGroup.ImeMode");
            this.lblGroup.Location = (System.Drawing.Point)resources.GetObject("lblGroup.Location");
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.RightToLeft = (RightToLeft)resources.GetObject("lblGroup.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.lblGroup, (bool)resources.GetObject("lblGroup.ShowHelp"));
            this.lblGroup.Size = (System.Drawing.Size)resources.GetObject("lblGroup.Size");
            this.lblGroup.TabIndex = (int)resources.GetObject("lblGroup.TabIndex");
            this.lblGroup.Text = resources.GetString("lblGroup.Text");
            this.lblGroup.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblGroup.TextAlign");
            this.lblGroup.Visible = (bool)resources.GetObject("lblGroup.Visible");
            //
            // cmbGroup
            //
            this.cmbGroup.AccessibleDescription = resources.GetString("cmbGroup.AccessibleDescription");
            this.cmbGroup.AccessibleName = resources.GetString("cmbGroup.AccessibleName");
            this.cmbGroup.Anchor = (AnchorStyles)resources.GetObject("cmbGroup.Anchor");
            this.cmbGroup.BackgroundImage = (System.Drawing.Image)resources.GetObject("cmbGroup.BackgroundImage");
            this.cmbGroup.Dock = (DockStyle)resources.GetObject("cmbGroup.Dock");
            this.cmbGroup.Enabled = (bool)resources.GetObject("cmbGroup.Enabled");
            this.errorRegionalOptions.SetError(this.cmbGroup, resources.GetString("cmbGroup.Error"));
            this.cmbGroup.Font = (System.Drawing.Font)resources.GetObject("cmbGroup.Font");
            this.baseHelpProvider.SetHelpKeyword(this.cmbGroup, resources.GetString("cmbGroup.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.cmbGroup, (HelpNavigator)resources.GetObject("cmbGroup.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.cmbGroup, resources.GetString("cmbGroup.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.cmbGroup, (ErrorIconAlignment)resources.GetObject("cmbGroup.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.cmbGroup, (int)resources.GetObject("cmbGroup.IconPadding"));
            this.cmbGroup.ImeMode = (ImeMode)resources.GetObject("cmbGroup.ImeMode");
            this.cmbGroup.IntegralHeight = (bool)resources.GetObject("cmbGroup.IntegralHeight");
            this.cmbGroup.ItemHeight = (int)resources.GetObject("cmbGroup.ItemHeight");
            this.cmbGroup.Location = (System.Drawing.Point)resources.GetObject("cmbGroup.Location");
            this.cmbGroup.MaxDropDownItems = (int)resources.GetObject("cmbGroup.MaxDropDownItems");
            this.cmbGroup.MaxLength = (int)resources.GetObject("cmbGroup.MaxLength");
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.RightToLeft = (RightToLeft)resources.GetObject("cmbGroup.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.cmbGroup, (bool)resources.GetObject("cmbGroup.ShowHelp"));
            this.cmbGroup.Size = (System.Drawing.Size)resources.GetObject("cmbGroup.Size");
            this.cmbGroup.TabIndex = (int)resources.GetObject("cmbGroup.TabIndex");
            this.cmbGroup.Tag = "";
            this.cmbGroup.Text = resources.GetString("cmbGroup.Text");
            this.cmbGroup.Visible = (bool)resources.GetObject("cmbGroup.Visible");
            this.cmbGroup.KeyPress += new KeyPressEventHandler(this.Combo_KeyPress);
            this.cmbGroup.Validating += new System.ComponentModel.CancelEventHandler(this.Combo_Validating);
            this.cmbGroup.PostponedSelectedIndexChanged += new EventHandler(this.Combo_PostponedSelectedIndexChanged);
            //
            // pnlNumber
            //
            this.pnlNumber.AccessibleDescription = resources.GetString("pnlNumber.AccessibleDescription");
            this.pnlNumber.AccessibleName = resources.GetString("pnlNumber.AccessibleName");
            this.pnlNumber.Anchor = (AnchorStyles)resources.GetObject("pnlNumber.Anchor");
            this.pnlNumber.AutoScroll = (bool)resources.GetObject("pnlNumber.AutoScroll");
            this.pnlNumber.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("pnlNumber.AutoScrollMargin");
            this.pnlNumber.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("pnlNumber.AutoScrollMinSize");
            this.pnlNumber.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNumber.BackgroundImage = (System.Drawing.Image)resources.GetObject("pnlNumber.BackgroundImage");
            this.pnlNumber.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.pnlNumber.BorderStyle = BorderStyle.FixedSingle;
            this.pnlNumber.Dock = (DockStyle)resources.GetObject("pnlNumber.Dock");
            this.pnlNumber.Enabled = (bool)resources.GetObject("pnlNumber.Enabled");
            this.errorRegionalOptions.SetError(this.pnlNumber, resources.GetString("pnlNumber.Error"));
            this.pnlNumber.Font = (System.Drawing.Font)resources.GetObject("pnlNumber.Font");
            this.baseHelpProvider.SetHelpKeyword(this.pnlNumber, resources.GetString("pnlNumber.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.pnlNumber, (HelpNavigator)resources.GetObject("pnlNumber.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.pnlNumber, resources.GetString("pnlNumber.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.pnlNumber, (ErrorIconAlignment)resources.GetObject("pnlNumber.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.pnlNumber, (int)resources.GetObject("pnlNumber.IconPadding"));
            this.pnlNumber.ImeMode = (ImeMode)resources.GetObject("pnlNumber.ImeMode");
            this.pnlNumber.Location = (System.Drawing.Point)resources.GetObject("pnlNumber.Location");
            this.pnlNumber.Name = "pnlNumber";
            this.pnlNumber.RightToLeft = (RightToLeft)resources.GetObject("pnlNumber.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.pnlNumber, (bool)resources.GetObject("pnlNumber.ShowHelp"));
            this.pnlNumber.Size = (System.Drawing.Size)resources.GetObject("pnlNumber.Size");
            this.pnlNumber.TabIndex = (int)resources.GetObject("pnlNumber.TabIndex");
            this.pnlNumber.Text = resources.GetString("pnlNumber.Text");
            this.pnlNumber.Visible = (bool)resources.GetObject("pnlNumber.Visible");
            //
            // lblNumber
            //
            this.lblNumber.AccessibleDescription = resources.GetString("lblNumber.AccessibleDescription");
            this.lblNumber.AccessibleName = resources.GetString("lblNumber.AccessibleName");
            this.lblNumber.Anchor = (AnchorStyles)resources.GetObject("lblNumber.Anchor");
            this.lblNumber.AutoSize = (bool)resources.GetObject("lblNumber.AutoSize");
            this.lblNumber.Dock = (DockStyle)resources.GetObject("lblNumber.Dock");
            this.lblNumber.Enabled = (bool)resources.GetObject("lblNumber.Enabled");
            this.errorRegionalOptions.SetError(this.lblNumber, resources.GetString("lblNumber.Error"));
            this.lblNumber.Font = (System.Drawing.Font)resources.GetObject("lblNumber.Font");
            this.baseHelpProvider.SetHelpKeyword(this.lblNumber, resources.GetString("lblNumber.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblNumber, (HelpNavigator)resources.GetObject("lblNumber.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.lblNumber, resources.GetString("lblNumber.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.lblNumber, (ErrorIconAlignment)resources.GetObject("lblNumber.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.lblNumber, (int)resources.GetObject("lblNumber.IconPadding"));
            this.lblNumber.Image = (System.Drawing.Image)resources.GetObject("lblNumber.Image");
            this.lblNumber.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblNumber.ImageAlign");
            this.lblNumber.ImageIndex = (int)resources.GetObject("lblNumber.ImageIndex");
            this.lblNumber.ImeMode = (ImeMode)resources.GetObject("lblNumber.ImeMode");
            this.lblNumber.Location = (System.Drawing.Point)resources.GetObject("lblNumber.Location");
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.RightToLeft = (RightToLeft)resources.GetObject("lblNumber.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.lblNumber, (bool)resources.GetObject("lblNumber.ShowHelp"));
            this.lblNumber.Size = (System.Drawing.Size)resources.GetObject("lblNumber.Size");
            this.lblNumber.TabIndex = (int)resources.GetObject("lblNumber.TabIndex");
            this.lblNumber.Text = resources.GetString("lblNumber.Text");
            this.lblNumber.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblNumber.TextAlign");
            this.lblNumber.Visible = (bool)resources.GetObject("lblNumber.Visible");
            //
            // lblSampleNumber
            //
            this.lblSampleNumber.AccessibleDescription = resources.GetString("lblSampleNumber.AccessibleDescription");
            this.lblSampleNumber.AccessibleName = resources.GetString("lblSampleNumber.AccessibleName");
            this.lblSampleNumber.Anchor = (AnchorStyles)resources.GetObject("lblSampleNumber.Anchor");
            this.lblSampleNumber.AutoSize = (bool)resources.GetObject("lblSampleNumber.AutoSize");
            this.lblSampleNumber.Dock = (DockStyle)resources.GetObject("lblSampleNumber.Dock");
            this.lblSampleNumber.Enabled = (bool)resources.GetObject("lblSampleNumber.Enabled");
            this.errorRegionalOptions.SetError(this.lblSampleNumber, resources.GetString("lblSampleNumber.Error"));
            this.lblSampleNumber.Font = (System.Drawing.Font)resources.GetObject("lblSampleNumber.Font");
            this.baseHelpProvider.SetHelpKeyword(this.lblSampleNumber, resources.GetString("lblSampleNumber.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblSampleNumber, (HelpNavigator)resources.GetObject("lblSampleNumber.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.lblSampleNumber, resources.GetString("lblSampleNumber.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.lblSampleNumber, (ErrorIconAlignment)resources.GetObject("lblSampleNumber.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.lblSampleNumber, (int)resources.GetObject("lblSampleNumber.IconPadding"));
            this.lblSampleNumber.Image = (System.Drawing.Image)resources.GetObject("lblSampleNumber.Image");
            this.lblSampleNumber.ImageAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblSampleNumber.ImageAlign");
            this.lblSampleNumber.ImageIndex = (int)resources.GetObject("lblSampleNumber.ImageIndex");
            this.lblSampleNumber.ImeMode = (ImeMode)resources.GetObject("lblSampleNumber.ImeMode");
            this.lblSampleNumber.Location = (System.Drawing.Point)resources.GetObject("lblSampleNumber.Location");
            this.lblSampleNumber.Name = "lblSampleNumber";
            this.lblSampleNumber.RightToLeft = (RightToLeft)resources.GetObject("lblSampleNumber.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.lblSampleNumber, (bool)resources.GetObject("lblSampleNumber.ShowHelp"));
            this.lblSampleNumber.Size = (System.Drawing.Size)resources.GetObject("lblSampleNumber.Size");
            this.lblSampleNumber.TabIndex = (int)resources.GetObject("lblSampleNumber.TabIndex");
            this.lblSampleNumber.Text = resources.GetString("lblSampleNumber.Text");
            this.lblSampleNumber.TextAlign = (System.Drawing.ContentAlignment)resources.GetObject("lblSampleNumber.TextAlign");
            this.lblSampleNumber.Visible = (bool)resources.GetObject("lblSampleNumber.Visible");
            //
            // txtSampleNumber
            //
            this.txtSampleNumber.AccessibleDescription = resources.GetString("txtSampleNumber.AccessibleDescription");
            this.txtSampleNumber.AccessibleName = resources.GetString("txtSampleNumber.AccessibleName");
            this.txtSampleNumber.Anchor = (AnchorStyles)resources.GetObject("txtSampleNumber.Anchor");
            this.txtSampleNumber.AutoSize = (bool)resources.GetObject("txtSampleNumber.AutoSize");
            this.txtSampleNumber.BackgroundImage = (System.Drawing.Image)resources.GetObject("txtSampleNumber.BackgroundImage");
            this.txtSampleNumber.Dock = (DockStyle)resources.GetObject("txtSampleNumber.Dock");
            this.txtSampleNumber.Enabled = (bool)resources.GetObject("txtSampleNumber.Enabled");
            this.errorRegionalOptions.SetError(this.txtSampleNumber, resources.GetString("txtSampleNumber.Error"));
            this.txtSampleNumber.Font = (System.Drawing.Font)resources.GetObject("txtSampleNumber.Font");
            this.baseHelpProvider.SetHelpKeyword(this.txtSampleNumber, resources.GetString("txtSampleNumber.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.txtSampleNumber, (HelpNavigator)resources.GetObject("txtSampleNumber.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.txtSampleNumber, resources.GetString("txtSampleNumber.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.txtSampleNumber, (ErrorIconAlignment)resources.GetObject("txtSampleNumber.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.txtSampleNumber, (int)resources.GetObject("txtSampleNumber.IconPadding"));
            this.txtSampleNumber.ImeMode = (ImeMode)resources.GetObject("txtSampleNumber.ImeMode");
            this.txtSampleNumber.Location = (System.Drawing.Point)resources.GetObject("txtSampleNumber.Location");
            this.txtSampleNumber.MaxLength = (int)resources.GetObject("txtSampleNumber.MaxLength");
            this.txtSampleNumber.Multiline = (bool)resources.GetObject("txtSampleNumber.Multiline");
            this.txtSampleNumber.Name = "txtSampleNumber";
            this.txtSampleNumber.PasswordChar = (char)resources.GetObject("txtSampleNumber.PasswordChar");
            this.txtSampleNumber.ReadOnly = true;
            this.txtSampleNumber.RightToLeft = (RightToLeft)resources.GetObject("txtSampleNumber.RightToLeft");
            this.txtSampleNumber.ScrollBars = (ScrollBars)resources.GetObject("txtSampleNumber.ScrollBars");
            this.baseHelpProvider.SetShowHelp(this.txtSampleNumber, (bool)resources.GetObject("txtSampleNumber.ShowHelp"));
            this.txtSampleNumber.Size = (System.Drawing.Size)resources.GetObject("txtSampleNumber.Size");
            this.txtSampleNumber.TabIndex = (int)resources.GetObject("txtSampleNumber.TabIndex");
            this.txtSampleNumber.TabStop = false;
            this.txtSampleNumber.Text = resources.GetString("txtSampleNumber.Text");
            this.txtSampleNumber.TextAlign = (HorizontalAlignment)resources.GetObject("txtSampleNumber.TextAlign");
            this.txtSampleNumber.Visible = (bool)resources.GetObject("txtSampleNumber.Visible");
            this.txtSampleNumber.WordWrap = (bool)resources.GetObject("txtSampleNumber.WordWrap");
            //
            // pnlNumberBottom
            //
            this.pnlNumberBottom.AccessibleDescription = resources.GetString("pnlNumberBottom.AccessibleDescription");
            this.pnlNumberBottom.AccessibleName = resources.GetString("pnlNumberBottom.AccessibleName");
            this.pnlNumberBottom.Anchor = (AnchorStyles)resources.GetObject("pnlNumberBottom.Anchor");
            this.pnlNumberBottom.AutoScroll = (bool)resources.GetObject("pnlNumberBottom.AutoScroll");
            this.pnlNumberBottom.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("pnlNumberBottom.AutoScrollMargin");
            this.pnlNumberBottom.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("pnlNumberBottom.AutoScrollMinSize");
            this.pnlNumberBottom.BackColor = System.Drawing.SystemColors.Control;
            this.pnlNumberBottom.BackgroundImage = (System.Drawing.Image)resources.GetObject("pnlNumberBottom.BackgroundImage");
            this.pnlNumberBottom.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.pnlNumberBottom.BorderStyle = BorderStyle.FixedSingle;
            this.pnlNumberBottom.Dock = (DockStyle)resources.GetObject("pnlNumberBottom.Dock");
            this.pnlNumberBottom.Enabled = (bool)resources.GetObject("pnlNumberBottom.Enabled");
            this.errorRegionalOptions.SetError(this.pnlNumberBottom, resources.GetString("pnlNumberBottom.Error"));
            this.pnlNumberBottom.Font = (System.Drawing.Font)resources.GetObject("pnlNumberBottom.Font");
            this.baseHelpProvider.SetHelpKeyword(this.pnlNumberBottom, resources.GetString("pnlNumberBottom.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.pnlNumberBottom, (HelpNavigator)resources.GetObject("pnlNumberBottom.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this.pnlNumberBottom, resources.GetString("pnlNumberBottom.HelpString"));
            this.errorRegionalOptions.SetIconAlignment(this.pnlNumberBottom, (ErrorIconAlignment)resources.GetObject("pnlNumberBottom.IconAlignment"));
            this.errorRegionalOptions.SetIconPadding(this.pnlNumberBottom, (int)resources.GetObject("pnlNumberBottom.IconPadding"));
            this.pnlNumberBottom.ImeMode = (ImeMode)resources.GetObject("pnlNumberBottom.ImeMode");
            this.pnlNumberBottom.Location = (System.Drawing.Point)resources.GetObject("pnlNumberBottom.Location");
            this.pnlNumberBottom.Name = "pnlNumberBottom";
            this.pnlNumberBottom.RightToLeft = (RightToLeft)resources.GetObject("pnlNumberBottom.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this.pnlNumberBottom, (bool)resources.GetObject("pnlNumberBottom.ShowHelp"));
            this.pnlNumberBottom.Size = (System.Drawing.Size)resources.GetObject("pnlNumberBottom.Size");
            this.pnlNumberBottom.TabIndex = (int)resources.GetObject("pnlNumberBottom.TabIndex");
            this.pnlNumberBottom.Text = resources.GetString("pnlNumberBottom.Text");
            this.pnlNumberBottom.Visible = (bool)resources.GetObject("pnlNumberBottom.Visible");
            //
            // errorRegionalOptions
            //
            this.errorRegionalOptions.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            this.errorRegionalOptions.ContainerControl = this;
            this.errorRegionalOptions.Icon = (System.Drawing.Icon)resources.GetObject("errorRegionalOptions.Icon");
            //
            // dlgCustomize
            //
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = (System.Drawing.Size)resources.GetObject("$this.AutoScaleBaseSize");
            this.AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (System.Drawing.Size)resources.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (System.Drawing.Image)resources.GetObject("$this.BackgroundImage");
            this.CancelButton = this.btnCancel;
            this.ClientSize = (System.Drawing.Size)resources.GetObject("$this.ClientSize");
            this.Controls.Add(this.pnlNumberBottom);
            this.Controls.Add(this.txtSampleNumber);
            this.Controls.Add(this.lblSampleNumber);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.pnlNumber);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.cmbSeparator);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Enabled = (bool)resources.GetObject("$this.Enabled");
            this.Font = (System.Drawing.Font)resources.GetObject("$this.Font");
            this.baseHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this, (HelpNavigator)resources.GetObject("$this.HelpNavigator"));
            this.baseHelpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
            this.Location = (System.Drawing.Point)resources.GetObject("$this.Location");
            this.MaximumSize = (System.Drawing.Size)resources.GetObject("$this.MaximumSize");
            this.MinimumSize = (System.Drawing.Size)resources.GetObject("$this.MinimumSize");
            this.Name = "dlgCustomize";
            this.RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
            this.baseHelpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
            this.StartPosition = (FormStartPosition)resources.GetObject("$this.StartPosition");
            this.Text = resources.GetString("$this.Text");
            this.Load += new EventHandler(this.dlgCustomize_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Dialog loaded
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void dlgCustomize_Load(object sender, EventArgs e)
        {
            // Fills the sample with any values preset through the properties before the dialog
            // appears.
            UpdateControls();
        }

        /// <summary>
        /// Updates data on window (e.g. sample number) from actual
        /// </summary>
        private void UpdateControls()
        {
            // The group separator fills both {0} and {1}, and the decimal separator fills {2}. For
            // example, group "," and decimal "." give "123,456,789.00".
            txtSampleNumber.Text = string.Format(cszSampleFormat, NumberGroupSeparator, NumberGroupSeparator, NumberDecimalSeparator);
        }

        /// <summary>
        /// Event handler for postponed index changed event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void Combo_PostponedSelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns while the flag is set by the property setters, so only user-driven changes
            // go on to log and refresh.
            if (ResettingControls.Value)
            {
                // This early return also skips the error clearing below, so existing error icons
                // stay while values are set from code.
                return;
            }

            // Both combos are wired to this handler, so the cast always receives one of them.
            ComboBox combo = (ComboBox)sender;
            // A new choice may resolve either the combo's own error or the same-symbol error on
            // the sample, so both are cleared.
            errorRegionalOptions.SetError(combo, string.Empty);
            // Clears the same-symbol icon that btnOk_Click puts on the sample box.
            errorRegionalOptions.SetError(txtSampleNumber, string.Empty);
            // Logs the chosen text together with the control name, so the log shows which of the
            // two combos changed.
            LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SELECTED_SEPARATOR_SYMBOL, combo.Text, combo.Name);
            // Runs after the error clearing, so the refreshed sample never appears next to a stale
            // icon.
            UpdateControls();
        }

        /// <summary>
        /// Event handler for Validation of the combos
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void Combo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An empty message means the text passed. Both SetError and the length test below rely
            // on that.
            string strMessage = string.Empty;

            ComboBox combo = (ComboBox)sender;
            // Only emptiness and the first character are checked. A text such as "1x" is rejected,
            // while "x1" passes.
            if ((combo.Text.Length == 0) || Char.IsDigit(combo.Text[0]))
            {
                // Logged before the message box, so the rejection is recorded before the modal box
                // waits for the user.
                LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.INVALID_SEPARATOR_SYMBOL, combo.Text, combo.Name);
                // The warning text is looked up by key in the assembly's resources, so its wording
                // is not in this file.
                strMessage = GlobalFunctions.AssemblyResourceManager.GetString("errorInvalidSeparatorSymbol");
                baseMessageBox.Show(this, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // An empty message clears the icon, so a value that now passes also drops an earlier
            // error mark.
            errorRegionalOptions.SetError(combo, strMessage);
            if (strMessage.Length > 0)
            {
                // The bad text is selected before focus returns, so the user's next keystroke
                // replaces it instead of adding to it.
                combo.SelectAll();
                combo.Focus();
                // Cancelling keeps focus in the combo until the value is fixed. Cancel still works
                // because btnCancel has CausesValidation set to false.
                e.Cancel = true;
            }
            else
            {
                // Only text that passed is logged as entered. A rejected value is logged once, as
                // invalid, in the branch above.
                LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.ENTERED_SEPARATOR_SYMBOL, combo.Text, combo.Name);

                // Example: group " " and decimal "," give the sample "123 456 789,00" once this
                // combo passes.
                UpdateControls();
            }
        }

        /// <summary>
        /// Event handler for KeyPress on combos
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void Combo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing clears any error marks straight away, so they do not linger while the user
            // edits.
            errorRegionalOptions.SetError((Control)sender, string.Empty);
            // Any key clears both marks, even one that leaves the text invalid. Combo_Validating
            // sets the combo mark again when focus leaves.
            errorRegionalOptions.SetError(txtSampleNumber, string.Empty);
        }

        /// <summary>
        /// OK clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // As in Combo_Validating, an empty message doubles as the pass flag for both SetError
            // and the branch below.
            string strMessage = string.Empty;

            // The whole texts are compared as ordinal strings, so "." against "." is rejected.
            // This check runs only on OK, because each combo's validation cannot see the other
            // combo's value.
            if (cmbSeparator.Text == cmbGroup.Text)
            {
                // Only the decimal text is logged, because in this branch it equals the group
                // text.
                LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.SAME_SEPARATOR_SYMBOLS, cmbSeparator.Text);
                // The warning text is a resource looked up by key, like the one for an invalid
                // symbol.
                strMessage = GlobalFunctions.AssemblyResourceManager.GetString("errorSameSeparatorSymbols");
                baseMessageBox.Show(this, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The icon goes on the sample box rather than on either combo, because the error
            // concerns the pair. A passing check clears it there.
            errorRegionalOptions.SetError(txtSampleNumber, strMessage);
            if (strMessage.Length > 0)
            {
                // Focus returns to the decimal combo for correction. DialogResult stays unset, so
                // the dialog remains open.
                cmbSeparator.SelectAll();
                // Focus goes to the decimal combo even though either one could be changed to
                // resolve the clash.
                cmbSeparator.Focus();
            }
            else
            {
                // Setting DialogResult closes the modal dialog. The caller then reads the two
                // properties.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Help clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Routes the button through the same override as F1, with the cursor position as the
            // help location.
            OnHelpRequested(new HelpEventArgs(Cursor.Position));
        }

        /// <summary>
        /// Overridden event
        /// </summary>
        /// <param name="hevent">HelpEventArgs</param>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // Logs the dialog's help keyword before the base class handles the request.
            LoggerWrapper.LogVerbose(Logger, LOGMESSAGE.HELP_TOPIC_REQUESTED, baseHelpProvider.GetHelpKeyword(this));
            // The base class does the actual help handling; this override only adds the log entry
            // before it.
            base.OnHelpRequested(hevent);
        }
    }
}
