/*
 * Shows an error with its code, short and long text and collapsible technical details. Callers set
 * the write-only properties before showing it. On load the form is cut off just above the
 * error-code label, and Details grows it to show the rest. With no help file the Help button is
 * hidden; otherwise a help request raises the static HelpInvoked event and then the base help
 * handling.
 */
using System.Windows.Forms;
using GALVETIX.Common.Utils;

namespace GALVETIX.Common.GUI.Dialogs
{
    public class ErrorDialog : baseDialog
    {
        private System.Windows.Forms.Label lblDescription;
        private GALVETIX.Common.GUI.Controls.baseButton btnClose;
        private GALVETIX.Common.GUI.Controls.baseButton btnDetails;
        private System.Windows.Forms.Label lblErrorCode;
        private System.Windows.Forms.PictureBox pctStop;
        private System.Windows.Forms.Label lblShortError;
        private System.Windows.Forms.TextBox txtErrorCode;
        private System.Windows.Forms.TextBox txtErrorDetails;
        private System.Windows.Forms.Label lblDetails;
        private GALVETIX.Common.GUI.Controls.baseButton btnHelp;

        #region HelpInvoked event
        /// <summary>
        /// This event is static, so one handler serves every ErrorDialog.
        /// </summary>
        public static event GUIUtil.NoParamMethod HelpInvoked = null;

        #endregion

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// SetHelpKeyword runs after InitializeComponent, so it replaces the dialog keyword loaded
        /// from resources.
        /// </summary>
        public ErrorDialog()
        {
            // Required for Designer support
            InitializeComponent();

            // Attach an ID to the control
            baseHelpProvider.SetHelpKeyword(this, Constants.cszErrorHelpKeyword);
        }

        /// <summary>
        /// Sets the status of the current application
        /// </summary>
        public string AppStatus
        {
            set {this.Text = value;}
        }
        /// <summary>
        /// Sets the most recent error code
        /// </summary>
        public int ErrorCode
        {
            set {txtErrorCode.Text = value.ToString();}
        }
        /// <summary>
        /// Sets the short description of the most recent error
        /// </summary>
        public string ShortError
        {
            set {lblShortError.Text = value;}
        }
        /// <summary>
        /// Sets the detailed description of the most recent error
        /// </summary>
        public string ErrorDescription
        {
            set {lblDescription.Text = value;}
        }
        /// <summary>
        /// Sets the technical details for the most recent error
        /// </summary>
        public string ErrorDetails
        {
            set {txtErrorDetails.Text = value;}
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ErrorDialog));
            this.lblShortError = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.btnClose = new GALVETIX.Common.GUI.Controls.baseButton();
            this.btnDetails = new GALVETIX.Common.GUI.Controls.baseButton();
            this.txtErrorDetails = new System.Windows.Forms.TextBox();
            this.txtErrorCode = new System.Windows.Forms.TextBox();
            this.lblErrorCode = new System.Windows.Forms.Label();
            this.pctStop = new System.Windows.Forms.PictureBox();
            this.lblDetails = new System.Windows.Forms.Label();
            this.btnHelp = new GALVETIX.Common.GUI.Controls.baseButton();
            this.SuspendLayout();
            // 
            // lblShortError
            // 
            this.lblShortError.AccessibleDescription = resources.GetString("lblShortError.AccessibleDescription");
            this.lblShortError.AccessibleName = resources.GetString("lblShortError.AccessibleName");
            this.lblShortError.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblShortError.Anchor")));
            this.lblShortError.AutoSize = ((bool)(resources.GetObject("lblShortError.AutoSize")));
            this.lblShortError.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblShortError.Dock")));
            this.lblShortError.Enabled = ((bool)(resources.GetObject("lblShortError.Enabled")));
            this.lblShortError.Font = ((System.Drawing.Font)(resources.GetObject("lblShortError.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.lblShortError, resources.GetString("lblShortError.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblShortError, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblShortError.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.lblShortError, resources.GetString("lblShortError.HelpString"));
            this.lblShortError.Image = ((System.Drawing.Image)(resources.GetObject("lblShortError.Image")));
            this.lblShortError.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblShortError.ImageAlign")));
            this.lblShortError.ImageIndex = ((int)(resources.GetObject("lblShortError.ImageIndex")));
            this.lblShortError.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblShortError.ImeMode")));
            this.lblShortError.Location = ((System.Drawing.Point)(resources.GetObject("lblShortError.Location")));
            this.lblShortError.Name = "lblShortError";
            this.lblShortError.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblShortError.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.lblShortError, ((bool)(resources.GetObject("lblShortError.ShowHelp"))));
            this.lblShortError.Size = ((System.Drawing.Size)(resources.GetObject("lblShortError.Size")));
            this.lblShortError.TabIndex = ((int)(resources.GetObject("lblShortError.TabIndex")));
            this.lblShortError.Text = resources.GetString("lblShortError.Text");
            this.lblShortError.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblShortError.TextAlign")));
            this.lblShortError.Visible = ((bool)(resources.GetObject("lblShortError.Visible")));
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleDescription = resources.GetString("lblDescription.AccessibleDescription");
            this.lblDescription.AccessibleName = resources.GetString("lblDescription.AccessibleName");
            this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDescription.Anchor")));
            this.lblDescription.AutoSize = ((bool)(resources.GetObject("lblDescription.AutoSize")));
            this.lblDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDescription.Dock")));
            this.lblDescription.Enabled = ((bool)(resources.GetObject("lblDescription.Enabled")));
            this.lblDescription.Font = ((System.Drawing.Font)(resources.GetObject("lblDescription.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.lblDescription, resources.GetString("lblDescription.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblDescription, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblDescription.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.lblDescription, resources.GetString("lblDescription.HelpString"));
            this.lblDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblDescription.Image")));
            this.lblDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDescription.ImageAlign")));
            this.lblDescription.ImageIndex = ((int)(resources.GetObject("lblDescription.ImageIndex")));
            this.lblDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDescription.ImeMode")));
            this.lblDescription.Location = ((System.Drawing.Point)(resources.GetObject("lblDescription.Location")));
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDescription.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.lblDescription, ((bool)(resources.GetObject("lblDescription.ShowHelp"))));
            this.lblDescription.Size = ((System.Drawing.Size)(resources.GetObject("lblDescription.Size")));
            this.lblDescription.TabIndex = ((int)(resources.GetObject("lblDescription.TabIndex")));
            this.lblDescription.Text = resources.GetString("lblDescription.Text");
            this.lblDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDescription.TextAlign")));
            this.lblDescription.Visible = ((bool)(resources.GetObject("lblDescription.Visible")));
            // 
            // btnClose
            // 
            this.btnClose.AccessibleDescription = resources.GetString("btnClose.AccessibleDescription");
            this.btnClose.AccessibleName = resources.GetString("btnClose.AccessibleName");
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnClose.Anchor")));
            this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnClose.Dock")));
            this.btnClose.Enabled = ((bool)(resources.GetObject("btnClose.Enabled")));
            this.btnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnClose.FlatStyle")));
            this.btnClose.Font = ((System.Drawing.Font)(resources.GetObject("btnClose.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.btnClose, resources.GetString("btnClose.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.btnClose, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnClose.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.btnClose, resources.GetString("btnClose.HelpString"));
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.ImageAlign")));
            this.btnClose.ImageIndex = ((int)(resources.GetObject("btnClose.ImageIndex")));
            this.btnClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnClose.ImeMode")));
            this.btnClose.Location = ((System.Drawing.Point)(resources.GetObject("btnClose.Location")));
            this.btnClose.Name = "btnClose";
            this.btnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnClose.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.btnClose, ((bool)(resources.GetObject("btnClose.ShowHelp"))));
            this.btnClose.Size = ((System.Drawing.Size)(resources.GetObject("btnClose.Size")));
            this.btnClose.TabIndex = ((int)(resources.GetObject("btnClose.TabIndex")));
            this.btnClose.Text = resources.GetString("btnClose.Text");
            this.btnClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.TextAlign")));
            this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
            // 
            // btnDetails
            // 
            this.btnDetails.AccessibleDescription = resources.GetString("btnDetails.AccessibleDescription");
            this.btnDetails.AccessibleName = resources.GetString("btnDetails.AccessibleName");
            this.btnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDetails.Anchor")));
            this.btnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDetails.BackgroundImage")));
            this.btnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDetails.Dock")));
            this.btnDetails.Enabled = ((bool)(resources.GetObject("btnDetails.Enabled")));
            this.btnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDetails.FlatStyle")));
            this.btnDetails.Font = ((System.Drawing.Font)(resources.GetObject("btnDetails.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.btnDetails, resources.GetString("btnDetails.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.btnDetails, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnDetails.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.btnDetails, resources.GetString("btnDetails.HelpString"));
            this.btnDetails.Image = ((System.Drawing.Image)(resources.GetObject("btnDetails.Image")));
            this.btnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDetails.ImageAlign")));
            this.btnDetails.ImageIndex = ((int)(resources.GetObject("btnDetails.ImageIndex")));
            this.btnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDetails.ImeMode")));
            this.btnDetails.Location = ((System.Drawing.Point)(resources.GetObject("btnDetails.Location")));
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDetails.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.btnDetails, ((bool)(resources.GetObject("btnDetails.ShowHelp"))));
            this.btnDetails.Size = ((System.Drawing.Size)(resources.GetObject("btnDetails.Size")));
            this.btnDetails.TabIndex = ((int)(resources.GetObject("btnDetails.TabIndex")));
            this.btnDetails.Text = resources.GetString("btnDetails.Text");
            this.btnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDetails.TextAlign")));
            this.btnDetails.Visible = ((bool)(resources.GetObject("btnDetails.Visible")));
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // txtErrorDetails
            // 
            this.txtErrorDetails.AccessibleDescription = resources.GetString("txtErrorDetails.AccessibleDescription");
            this.txtErrorDetails.AccessibleName = resources.GetString("txtErrorDetails.AccessibleName");
            this.txtErrorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtErrorDetails.Anchor")));
            this.txtErrorDetails.AutoSize = ((bool)(resources.GetObject("txtErrorDetails.AutoSize")));
            this.txtErrorDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtErrorDetails.BackgroundImage")));
            this.txtErrorDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtErrorDetails.Dock")));
            this.txtErrorDetails.Enabled = ((bool)(resources.GetObject("txtErrorDetails.Enabled")));
            this.txtErrorDetails.Font = ((System.Drawing.Font)(resources.GetObject("txtErrorDetails.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.txtErrorDetails, resources.GetString("txtErrorDetails.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.txtErrorDetails, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtErrorDetails.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.txtErrorDetails, resources.GetString("txtErrorDetails.HelpString"));
            this.txtErrorDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtErrorDetails.ImeMode")));
            this.txtErrorDetails.Location = ((System.Drawing.Point)(resources.GetObject("txtErrorDetails.Location")));
            this.txtErrorDetails.MaxLength = ((int)(resources.GetObject("txtErrorDetails.MaxLength")));
            this.txtErrorDetails.Multiline = ((bool)(resources.GetObject("txtErrorDetails.Multiline")));
            this.txtErrorDetails.Name = "txtErrorDetails";
            this.txtErrorDetails.PasswordChar = ((char)(resources.GetObject("txtErrorDetails.PasswordChar")));
            this.txtErrorDetails.ReadOnly = true;
            this.txtErrorDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtErrorDetails.RightToLeft")));
            this.txtErrorDetails.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtErrorDetails.ScrollBars")));
            this.baseHelpProvider.SetShowHelp(this.txtErrorDetails, ((bool)(resources.GetObject("txtErrorDetails.ShowHelp"))));
            this.txtErrorDetails.Size = ((System.Drawing.Size)(resources.GetObject("txtErrorDetails.Size")));
            this.txtErrorDetails.TabIndex = ((int)(resources.GetObject("txtErrorDetails.TabIndex")));
            this.txtErrorDetails.TabStop = false;
            this.txtErrorDetails.Text = resources.GetString("txtErrorDetails.Text");
            this.txtErrorDetails.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtErrorDetails.TextAlign")));
            this.txtErrorDetails.Visible = ((bool)(resources.GetObject("txtErrorDetails.Visible")));
            this.txtErrorDetails.WordWrap = ((bool)(resources.GetObject("txtErrorDetails.WordWrap")));
            // 
            // txtErrorCode
            // 
            this.txtErrorCode.AccessibleDescription = resources.GetString("txtErrorCode.AccessibleDescription");
            this.txtErrorCode.AccessibleName = resources.GetString("txtErrorCode.AccessibleName");
            this.txtErrorCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtErrorCode.Anchor")));
            this.txtErrorCode.AutoSize = ((bool)(resources.GetObject("txtErrorCode.AutoSize")));
            this.txtErrorCode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtErrorCode.BackgroundImage")));
            this.txtErrorCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtErrorCode.Dock")));
            this.txtErrorCode.Enabled = ((bool)(resources.GetObject("txtErrorCode.Enabled")));
            this.txtErrorCode.Font = ((System.Drawing.Font)(resources.GetObject("txtErrorCode.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.txtErrorCode, resources.GetString("txtErrorCode.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.txtErrorCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("txtErrorCode.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.txtErrorCode, resources.GetString("txtErrorCode.HelpString"));
            this.txtErrorCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtErrorCode.ImeMode")));
            this.txtErrorCode.Location = ((System.Drawing.Point)(resources.GetObject("txtErrorCode.Location")));
            this.txtErrorCode.MaxLength = ((int)(resources.GetObject("txtErrorCode.MaxLength")));
            this.txtErrorCode.Multiline = ((bool)(resources.GetObject("txtErrorCode.Multiline")));
            this.txtErrorCode.Name = "txtErrorCode";
            this.txtErrorCode.PasswordChar = ((char)(resources.GetObject("txtErrorCode.PasswordChar")));
            this.txtErrorCode.ReadOnly = true;
            this.txtErrorCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtErrorCode.RightToLeft")));
            this.txtErrorCode.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtErrorCode.ScrollBars")));
            this.baseHelpProvider.SetShowHelp(this.txtErrorCode, ((bool)(resources.GetObject("txtErrorCode.ShowHelp"))));
            this.txtErrorCode.Size = ((System.Drawing.Size)(resources.GetObject("txtErrorCode.Size")));
            this.txtErrorCode.TabIndex = ((int)(resources.GetObject("txtErrorCode.TabIndex")));
            this.txtErrorCode.TabStop = false;
            this.txtErrorCode.Text = resources.GetString("txtErrorCode.Text");
            this.txtErrorCode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtErrorCode.TextAlign")));
            this.txtErrorCode.Visible = ((bool)(resources.GetObject("txtErrorCode.Visible")));
            this.txtErrorCode.WordWrap = ((bool)(resources.GetObject("txtErrorCode.WordWrap")));
            // 
            // lblErrorCode
            // 
            this.lblErrorCode.AccessibleDescription = resources.GetString("lblErrorCode.AccessibleDescription");
            this.lblErrorCode.AccessibleName = resources.GetString("lblErrorCode.AccessibleName");
            this.lblErrorCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblErrorCode.Anchor")));
            this.lblErrorCode.AutoSize = ((bool)(resources.GetObject("lblErrorCode.AutoSize")));
            this.lblErrorCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblErrorCode.Dock")));
            this.lblErrorCode.Enabled = ((bool)(resources.GetObject("lblErrorCode.Enabled")));
            this.lblErrorCode.Font = ((System.Drawing.Font)(resources.GetObject("lblErrorCode.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.lblErrorCode, resources.GetString("lblErrorCode.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblErrorCode, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblErrorCode.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.lblErrorCode, resources.GetString("lblErrorCode.HelpString"));
            this.lblErrorCode.Image = ((System.Drawing.Image)(resources.GetObject("lblErrorCode.Image")));
            this.lblErrorCode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblErrorCode.ImageAlign")));
            this.lblErrorCode.ImageIndex = ((int)(resources.GetObject("lblErrorCode.ImageIndex")));
            this.lblErrorCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblErrorCode.ImeMode")));
            this.lblErrorCode.Location = ((System.Drawing.Point)(resources.GetObject("lblErrorCode.Location")));
            this.lblErrorCode.Name = "lblErrorCode";
            this.lblErrorCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblErrorCode.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.lblErrorCode, ((bool)(resources.GetObject("lblErrorCode.ShowHelp"))));
            this.lblErrorCode.Size = ((System.Drawing.Size)(resources.GetObject("lblErrorCode.Size")));
            this.lblErrorCode.TabIndex = ((int)(resources.GetObject("lblErrorCode.TabIndex")));
            this.lblErrorCode.Text = resources.GetString("lblErrorCode.Text");
            this.lblErrorCode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblErrorCode.TextAlign")));
            this.lblErrorCode.Visible = ((bool)(resources.GetObject("lblErrorCode.Visible")));
            // 
            // pctStop
            // 
            this.pctStop.AccessibleDescription = resources.GetString("pctStop.AccessibleDescription");
            this.pctStop.AccessibleName = resources.GetString("pctStop.AccessibleName");
            this.pctStop.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pctStop.Anchor")));
            this.pctStop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pctStop.BackgroundImage")));
            this.pctStop.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pctStop.Dock")));
            this.pctStop.Enabled = ((bool)(resources.GetObject("pctStop.Enabled")));
            this.pctStop.Font = ((System.Drawing.Font)(resources.GetObject("pctStop.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.pctStop, resources.GetString("pctStop.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.pctStop, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("pctStop.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.pctStop, resources.GetString("pctStop.HelpString"));
            this.pctStop.Image = ((System.Drawing.Image)(resources.GetObject("pctStop.Image")));
            this.pctStop.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pctStop.ImeMode")));
            this.pctStop.Location = ((System.Drawing.Point)(resources.GetObject("pctStop.Location")));
            this.pctStop.Name = "pctStop";
            this.pctStop.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pctStop.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.pctStop, ((bool)(resources.GetObject("pctStop.ShowHelp"))));
            this.pctStop.Size = ((System.Drawing.Size)(resources.GetObject("pctStop.Size")));
            this.pctStop.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pctStop.SizeMode")));
            this.pctStop.TabIndex = ((int)(resources.GetObject("pctStop.TabIndex")));
            this.pctStop.TabStop = false;
            this.pctStop.Text = resources.GetString("pctStop.Text");
            this.pctStop.Visible = ((bool)(resources.GetObject("pctStop.Visible")));
            // 
            // lblDetails
            // 
            this.lblDetails.AccessibleDescription = resources.GetString("lblDetails.AccessibleDescription");
            this.lblDetails.AccessibleName = resources.GetString("lblDetails.AccessibleName");
            this.lblDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDetails.Anchor")));
            this.lblDetails.AutoSize = ((bool)(resources.GetObject("lblDetails.AutoSize")));
            this.lblDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDetails.Dock")));
            this.lblDetails.Enabled = ((bool)(resources.GetObject("lblDetails.Enabled")));
            this.lblDetails.Font = ((System.Drawing.Font)(resources.GetObject("lblDetails.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.lblDetails, resources.GetString("lblDetails.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.lblDetails, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("lblDetails.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.lblDetails, resources.GetString("lblDetails.HelpString"));
            this.lblDetails.Image = ((System.Drawing.Image)(resources.GetObject("lblDetails.Image")));
            this.lblDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDetails.ImageAlign")));
            this.lblDetails.ImageIndex = ((int)(resources.GetObject("lblDetails.ImageIndex")));
            this.lblDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDetails.ImeMode")));
            this.lblDetails.Location = ((System.Drawing.Point)(resources.GetObject("lblDetails.Location")));
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDetails.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.lblDetails, ((bool)(resources.GetObject("lblDetails.ShowHelp"))));
            this.lblDetails.Size = ((System.Drawing.Size)(resources.GetObject("lblDetails.Size")));
            this.lblDetails.TabIndex = ((int)(resources.GetObject("lblDetails.TabIndex")));
            this.lblDetails.Text = resources.GetString("lblDetails.Text");
            this.lblDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDetails.TextAlign")));
            this.lblDetails.Visible = ((bool)(resources.GetObject("lblDetails.Visible")));
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleDescription = resources.GetString("btnHelp.AccessibleDescription");
            this.btnHelp.AccessibleName = resources.GetString("btnHelp.AccessibleName");
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnHelp.Anchor")));
            this.btnHelp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnHelp.BackgroundImage")));
            this.btnHelp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnHelp.Dock")));
            this.btnHelp.Enabled = ((bool)(resources.GetObject("btnHelp.Enabled")));
            this.btnHelp.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnHelp.FlatStyle")));
            this.btnHelp.Font = ((System.Drawing.Font)(resources.GetObject("btnHelp.Font")));
            this.baseHelpProvider.SetHelpKeyword(this.btnHelp, resources.GetString("btnHelp.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this.btnHelp, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("btnHelp.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this.btnHelp, resources.GetString("btnHelp.HelpString"));
            this.btnHelp.Image = ((System.Drawing.Image)(resources.GetObject("btnHelp.Image")));
            this.btnHelp.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.ImageAlign")));
            this.btnHelp.ImageIndex = ((int)(resources.GetObject("btnHelp.ImageIndex")));
            this.btnHelp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnHelp.ImeMode")));
            this.btnHelp.Location = ((System.Drawing.Point)(resources.GetObject("btnHelp.Location")));
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnHelp.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this.btnHelp, ((bool)(resources.GetObject("btnHelp.ShowHelp"))));
            this.btnHelp.Size = ((System.Drawing.Size)(resources.GetObject("btnHelp.Size")));
            this.btnHelp.TabIndex = ((int)(resources.GetObject("btnHelp.TabIndex")));
            this.btnHelp.Text = resources.GetString("btnHelp.Text");
            this.btnHelp.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnHelp.TextAlign")));
            this.btnHelp.Visible = ((bool)(resources.GetObject("btnHelp.Visible")));
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // ErrorDialog
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnClose;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblDetails);
            this.Controls.Add(this.pctStop);
            this.Controls.Add(this.lblErrorCode);
            this.Controls.Add(this.txtErrorCode);
            this.Controls.Add(this.txtErrorDetails);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblShortError);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.baseHelpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.baseHelpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.baseHelpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "ErrorDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.baseHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.ErrorDialog_Load);
            this.ResumeLayout(false);

        }
        #endregion


        private void btnDetails_Click(object sender, System.EventArgs e)
        {
            //If the user clicks details, disable the button,
            // but increase the size of the dialog box
            btnDetails.Enabled = false;
            // The new height leaves below the details box the gap between lblDetails' bottom and
            // lblErrorCode's top. For example, with the box at Y 180 and height 100, lblDetails at
            // Y 120 and height 20, and lblErrorCode at Y 150, the height becomes 180 + 100 + 10 =
            // 290.
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, 
                txtErrorDetails.Location.Y + txtErrorDetails.Height + (lblErrorCode.Location.Y - lblDetails.Location.Y - lblDetails.Height));
        }

        /// <summary>
        /// The height is cut to one pixel above lblErrorCode, so controls whose top is at or below
        /// it stay out of view until Details is clicked.
        /// </summary>
        private void ErrorDialog_Load(object sender, System.EventArgs e)
        {
            //Make sure all the panels show up properly
            this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, lblErrorCode.Location.Y-1);
            if (Constants.cszHelpFile == string.Empty)
            {
                // Details moves into Help's spot when Help is hidden.
                this.btnDetails.Location = this.btnHelp.Location;
                this.btnHelp.Visible = false;
            }
        }

        /// <summary>
        /// Routing the click through OnHelpRequested makes the button and F1 pass the same
        /// help-file check.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            //The user is asking for help
            this.OnHelpRequested(new HelpEventArgs(Cursor.Position));
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // With no help file, neither the event nor the base handling runs.
            if (Constants.cszHelpFile == string.Empty)
            {
                return;
            }

            // Raise the HelpInvoked event
            if (HelpInvoked != null)
                HelpInvoked();

            // Because the event is raised first, HelpInvoked handlers run before any HelpRequested
            // handler.
            base.OnHelpRequested(hevent);
        }
    }
}
