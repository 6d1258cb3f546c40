namespace Alrivel.Updater
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// Settings window with three tabs: specification, execution credentials and elevation, and
    /// proxy. Its controls are bound to a ProgressController created for this window.
    /// </summary>
    public class SettingsForm : System.Windows.Forms.Form
    {
   		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox proxyHostTextBox;
        private System.Windows.Forms.Label proxyHostLabel;
        private System.Windows.Forms.NumericUpDown proxyPortNumericUpDown;
        private System.Windows.Forms.Label proxyScriptLabel;
        private System.Windows.Forms.Button saveCloseButton;
        private System.Windows.Forms.TextBox proxyUserTextBox;
        private System.Windows.Forms.Label proxyPasswordLabel;
        private System.Windows.Forms.Label proxyUserLabel;
        private System.Windows.Forms.TextBox proxyPasswordTextBox;
        private System.Windows.Forms.TabControl settingsTabControl;
        private System.Windows.Forms.TabPage proxyTabPage;
        private System.Windows.Forms.TabPage executionTabPage;
        private System.Windows.Forms.TabPage specificationPage;
        private System.Windows.Forms.TextBox versionTextBox;
        private System.Windows.Forms.Label versionLabel;
        private System.Windows.Forms.TextBox updateDefinitionLinkTextBox;
        private System.Windows.Forms.Label updateDefinitionLinkLabel;
        private System.Windows.Forms.TextBox updateServerTextBox;
        private System.Windows.Forms.Label updateServerLabel;
        private System.Windows.Forms.TextBox platformTextBox;
        private System.Windows.Forms.Label platformLabel;
        private System.Windows.Forms.TextBox softwareNamTextBox;
        private System.Windows.Forms.Label softwareNameLabel;
        private System.Windows.Forms.TextBox installBaseTextBox;
        private System.Windows.Forms.Label installBaseLabel;
        private System.Windows.Forms.Label credentialUserLabel;
        private System.Windows.Forms.Label credentialPasswordLabel;
        private System.Windows.Forms.TextBox credentialUserTextBox;
        private System.Windows.Forms.TextBox credentialPasswordTextBox;
        private System.Windows.Forms.CheckBox deactivateElevationCheckBox;
        private System.Windows.Forms.CheckBox useImpersonationCheckBox;
        private System.Windows.Forms.ComboBox authenticationComboBox;
        private System.Windows.Forms.Label authenticationLabel;
        private System.Windows.Forms.ComboBox proxyAuthenticationComboBox;
        private System.Windows.Forms.Label proxyAuthenticationLabel;
        private System.Windows.Forms.ComboBox proxySelectionComboBox;
        private System.Windows.Forms.Label proxyLabel;
        private System.Windows.Forms.TextBox proxyScriptTextBox;
        private System.Windows.Forms.CheckBox useSecureCommunicationCheckBox;
        private System.Windows.Forms.TextBox userUpdateServerTextBox;
        private System.Windows.Forms.Label userUpdateServerLabel;
        private System.Windows.Forms.TextBox interruptedServicesTextBox;
        private System.Windows.Forms.Label interruptedServicesLabel;
		private System.Windows.Forms.CheckBox SuppressUserUpdateServerCheckBox;
        private System.Windows.Forms.TextBox exeNameTextBox;
        private System.Windows.Forms.Label exeNameLabel;

        /// <summary>
        /// Each form gets its own controller and binding agent, and neither is shared with other
        /// windows.
        /// </summary>
        private readonly ProgressController _controller = new ProgressController();
        private readonly Alrivel.Menhir.Binding.BindingAgent _bindingAgent = new Alrivel.Menhir.Binding.BindingAgent();

        public SettingsForm()
        {
            //
            // Required for Windows Form Designer support
            //       
            InitializeComponent();
            // Must follow InitializeComponent, because it uses the combo boxes that are created
            // there.
            InitializeForm();
        }

        private void InitializeForm()
        {
            this.Icon = Images.updater;
            // Each combo box gets its own new BindingList. A combo box's DataSource must be filled
            // here, before the Load handler binds SelectedItem, so the model's current value can
            // be found in the list.
            authenticationComboBox.DataSource = new System.ComponentModel.BindingList<AuthentificationKind>(_controller.AuthentificationDataSource);
            proxySelectionComboBox.DataSource = new System.ComponentModel.BindingList<ProxySelectionKind>(_controller.ProxySelectionDataSource);
            proxyAuthenticationComboBox.DataSource = new System.ComponentModel.BindingList<AuthentificationKind>(_controller.ProxyAuthentificationDataSource);
        }

        private void InitializeBinding()
        {
            // Registers SelectedIndexChanged as the change event for a ComboBox's SelectedItem. It
            // is added before any binding so that it is already in place when the three
            // SelectedItem bindings below are registered.
            _bindingAgent.EventMappings.Add(new Alrivel.Menhir.Binding.BindingEventMapping(typeof(System.Windows.Forms.ComboBox), "SelectedItem", "SelectedIndexChanged"));
            _bindingAgent.Add(_controller, "Version", versionTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "SoftwareName", softwareNamTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "Platform", platformTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "UpdateServer", updateServerTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "UserUpdateServer", userUpdateServerTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "SecureCommunicationEnabled", useSecureCommunicationCheckBox, "Checked", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "UpdateDefinitionLink", updateDefinitionLinkTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "InstallBase", installBaseTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "ExecutableName", exeNameTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            // This is the only binding that passes no BindingWay, so it takes the agent's default.
            // The text box accepts Return, so the value can span several lines.
            _bindingAgent.Add(_controller, "InterruptedServices", interruptedServicesTextBox, "Text");
            _bindingAgent.Add(_controller, "DeactivateElevation", deactivateElevationCheckBox, "Checked", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "SuppressUserUpdateServer", SuppressUserUpdateServerCheckBox, "Checked", Alrivel.Menhir.Binding.BindingWay.Bidirectional);

            _bindingAgent.Add(_controller, "Authentification", authenticationComboBox, "SelectedItem", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "CredentialUser", credentialUserTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "CredentialPassword", credentialPasswordTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "UseImpersonation", useImpersonationCheckBox, "Checked", Alrivel.Menhir.Binding.BindingWay.Bidirectional);

            _bindingAgent.Add(_controller, "ProxySelection", proxySelectionComboBox, "SelectedItem", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "ProxyHost", proxyHostTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            // NumericUpDown.Value is a decimal limited to 0..65535 here (the Maximum is set in
            // InitializeComponent, and the Minimum stays at its default of 0). A stored port of
            // 8080 shows as 8080, while one outside that range is rejected by the control.
            _bindingAgent.Add(_controller, "ProxyPort", proxyPortNumericUpDown, "Value", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "ProxyScript", proxyScriptTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "ProxyAuthentification", proxyAuthenticationComboBox, "SelectedItem", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "ProxyUser", proxyUserTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
            _bindingAgent.Add(_controller, "ProxyPassword", proxyPasswordTextBox, "Text", Alrivel.Menhir.Binding.BindingWay.Bidirectional);
        }

        private void SettingsForm_Load(object sender, System.EventArgs e)
        {
            // Bindings are made on Load rather than in the constructor, so the combo box data
            // sources set in InitializeForm already exist. Load runs once, so each binding is
            // added only once.
            InitializeBinding();
        }

        private void SaveCloseButton_Click(object sender, System.EventArgs e)
        {
            // This saves the settings singleton, not the controller, and no other handler in this
            // form calls Save. Closing the window any other way does not persist changes.
            UpdaterSettings.Instance.Save();
            this.Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.saveCloseButton = new System.Windows.Forms.Button();
            this.proxyHostTextBox = new System.Windows.Forms.TextBox();
            this.proxyHostLabel = new System.Windows.Forms.Label();
            this.proxyScriptLabel = new System.Windows.Forms.Label();
            this.proxyUserLabel = new System.Windows.Forms.Label();
            this.proxyPasswordLabel = new System.Windows.Forms.Label();
            this.proxyPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.proxyUserTextBox = new System.Windows.Forms.TextBox();
            this.proxyPasswordTextBox = new System.Windows.Forms.TextBox();
            this.settingsTabControl = new System.Windows.Forms.TabControl();
            this.specificationPage = new System.Windows.Forms.TabPage();
            this.SuppressUserUpdateServerCheckBox = new System.Windows.Forms.CheckBox();
            this.useSecureCommunicationCheckBox = new System.Windows.Forms.CheckBox();
            this.interruptedServicesTextBox = new System.Windows.Forms.TextBox();
            this.installBaseTextBox = new System.Windows.Forms.TextBox();
            this.interruptedServicesLabel = new System.Windows.Forms.Label();
            this.installBaseLabel = new System.Windows.Forms.Label();
            this.updateDefinitionLinkTextBox = new System.Windows.Forms.TextBox();
            this.updateDefinitionLinkLabel = new System.Windows.Forms.Label();
            this.userUpdateServerTextBox = new System.Windows.Forms.TextBox();
            this.userUpdateServerLabel = new System.Windows.Forms.Label();
            this.updateServerTextBox = new System.Windows.Forms.TextBox();
            this.updateServerLabel = new System.Windows.Forms.Label();
            this.platformTextBox = new System.Windows.Forms.TextBox();
            this.platformLabel = new System.Windows.Forms.Label();
            this.softwareNamTextBox = new System.Windows.Forms.TextBox();
            this.softwareNameLabel = new System.Windows.Forms.Label();
            this.versionTextBox = new System.Windows.Forms.TextBox();
            this.versionLabel = new System.Windows.Forms.Label();
            this.executionTabPage = new System.Windows.Forms.TabPage();
            this.authenticationComboBox = new System.Windows.Forms.ComboBox();
            this.authenticationLabel = new System.Windows.Forms.Label();
            this.credentialUserLabel = new System.Windows.Forms.Label();
            this.credentialPasswordLabel = new System.Windows.Forms.Label();
            this.credentialUserTextBox = new System.Windows.Forms.TextBox();
            this.credentialPasswordTextBox = new System.Windows.Forms.TextBox();
            this.useImpersonationCheckBox = new System.Windows.Forms.CheckBox();
            this.deactivateElevationCheckBox = new System.Windows.Forms.CheckBox();
            this.proxyTabPage = new System.Windows.Forms.TabPage();
            this.proxyAuthenticationComboBox = new System.Windows.Forms.ComboBox();
            this.proxyAuthenticationLabel = new System.Windows.Forms.Label();
            this.proxyScriptTextBox = new System.Windows.Forms.TextBox();
            this.proxySelectionComboBox = new System.Windows.Forms.ComboBox();
            this.proxyLabel = new System.Windows.Forms.Label();
            this.exeNameLabel = new System.Windows.Forms.Label();
            this.exeNameTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.proxyPortNumericUpDown)).BeginInit();
            this.settingsTabControl.SuspendLayout();
            this.specificationPage.SuspendLayout();
            this.executionTabPage.SuspendLayout();
            this.proxyTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // saveCloseButton
            // 
            resources.ApplyResources(this.saveCloseButton, "saveCloseButton");
            this.saveCloseButton.Name = "saveCloseButton";
            this.saveCloseButton.UseVisualStyleBackColor = true;
            this.saveCloseButton.Click += new System.EventHandler(this.SaveCloseButton_Click);
            // 
            // proxyHostTextBox
            // 
            resources.ApplyResources(this.proxyHostTextBox, "proxyHostTextBox");
            this.proxyHostTextBox.Name = "proxyHostTextBox";
            // 
            // proxyHostLabel
            // 
            resources.ApplyResources(this.proxyHostLabel, "proxyHostLabel");
            this.proxyHostLabel.Name = "proxyHostLabel";
            // 
            // proxyScriptLabel
            // 
            resources.ApplyResources(this.proxyScriptLabel, "proxyScriptLabel");
            this.proxyScriptLabel.Name = "proxyScriptLabel";
            // 
            // proxyUserLabel
            // 
            resources.ApplyResources(this.proxyUserLabel, "proxyUserLabel");
            this.proxyUserLabel.Name = "proxyUserLabel";
            // 
            // proxyPasswordLabel
            // 
            resources.ApplyResources(this.proxyPasswordLabel, "proxyPasswordLabel");
            this.proxyPasswordLabel.Name = "proxyPasswordLabel";
            // 
            // proxyPortNumericUpDown
            // 
            resources.ApplyResources(this.proxyPortNumericUpDown, "proxyPortNumericUpDown");
            this.proxyPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.proxyPortNumericUpDown.Name = "proxyPortNumericUpDown";
            // 
            // proxyUserTextBox
            // 
            resources.ApplyResources(this.proxyUserTextBox, "proxyUserTextBox");
            this.proxyUserTextBox.Name = "proxyUserTextBox";
            // 
            // proxyPasswordTextBox
            // 
            resources.ApplyResources(this.proxyPasswordTextBox, "proxyPasswordTextBox");
            this.proxyPasswordTextBox.Name = "proxyPasswordTextBox";
            // 
            // settingsTabControl
            // 
            resources.ApplyResources(this.settingsTabControl, "settingsTabControl");
            this.settingsTabControl.Controls.Add(this.specificationPage);
            this.settingsTabControl.Controls.Add(this.executionTabPage);
            this.settingsTabControl.Controls.Add(this.proxyTabPage);
            this.settingsTabControl.Name = "settingsTabControl";
            this.settingsTabControl.SelectedIndex = 0;
            // 
            // specificationPage
            // 
            this.specificationPage.Controls.Add(this.SuppressUserUpdateServerCheckBox);
            this.specificationPage.Controls.Add(this.useSecureCommunicationCheckBox);
            this.specificationPage.Controls.Add(this.interruptedServicesTextBox);
            this.specificationPage.Controls.Add(this.exeNameTextBox);
            this.specificationPage.Controls.Add(this.installBaseTextBox);
            this.specificationPage.Controls.Add(this.exeNameLabel);
            this.specificationPage.Controls.Add(this.interruptedServicesLabel);
            this.specificationPage.Controls.Add(this.installBaseLabel);
            this.specificationPage.Controls.Add(this.updateDefinitionLinkTextBox);
            this.specificationPage.Controls.Add(this.updateDefinitionLinkLabel);
            this.specificationPage.Controls.Add(this.userUpdateServerTextBox);
            this.specificationPage.Controls.Add(this.userUpdateServerLabel);
            this.specificationPage.Controls.Add(this.updateServerTextBox);
            this.specificationPage.Controls.Add(this.updateServerLabel);
            this.specificationPage.Controls.Add(this.platformTextBox);
            this.specificationPage.Controls.Add(this.platformLabel);
            this.specificationPage.Controls.Add(this.softwareNamTextBox);
            this.specificationPage.Controls.Add(this.softwareNameLabel);
            this.specificationPage.Controls.Add(this.versionTextBox);
            this.specificationPage.Controls.Add(this.versionLabel);
            resources.ApplyResources(this.specificationPage, "specificationPage");
            this.specificationPage.Name = "specificationPage";
            this.specificationPage.UseVisualStyleBackColor = true;
            // 
            // SuppressUserUpdateServerCheckBox
            // 
            resources.ApplyResources(this.SuppressUserUpdateServerCheckBox, "SuppressUserUpdateServerCheckBox");
            this.SuppressUserUpdateServerCheckBox.Name = "SuppressUserUpdateServerCheckBox";
            this.SuppressUserUpdateServerCheckBox.UseVisualStyleBackColor = true;
            // 
            // useSecureCommunicationCheckBox
            // 
            resources.ApplyResources(this.useSecureCommunicationCheckBox, "useSecureCommunicationCheckBox");
            this.useSecureCommunicationCheckBox.Name = "useSecureCommunicationCheckBox";
            this.useSecureCommunicationCheckBox.UseVisualStyleBackColor = true;
            // 
            // interruptedServicesTextBox
            // 
            this.interruptedServicesTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.interruptedServicesTextBox, "interruptedServicesTextBox");
            this.interruptedServicesTextBox.Name = "interruptedServicesTextBox";
            // 
            // installBaseTextBox
            // 
            resources.ApplyResources(this.installBaseTextBox, "installBaseTextBox");
            this.installBaseTextBox.Name = "installBaseTextBox";
            // 
            // interruptedServicesLabel
            // 
            resources.ApplyResources(this.interruptedServicesLabel, "interruptedServicesLabel");
            this.interruptedServicesLabel.Name = "interruptedServicesLabel";
            // 
            // installBaseLabel
            // 
            resources.ApplyResources(this.installBaseLabel, "installBaseLabel");
            this.installBaseLabel.Name = "installBaseLabel";
            // 
            // updateDefinitionLinkTextBox
            // 
            resources.ApplyResources(this.updateDefinitionLinkTextBox, "updateDefinitionLinkTextBox");
            this.updateDefinitionLinkTextBox.Name = "updateDefinitionLinkTextBox";
            // 
            // updateDefinitionLinkLabel
            // 
            resources.ApplyResources(this.updateDefinitionLinkLabel, "updateDefinitionLinkLabel");
            this.updateDefinitionLinkLabel.Name = "updateDefinitionLinkLabel";
            // 
            // userUpdateServerTextBox
            // 
            resources.ApplyResources(this.userUpdateServerTextBox, "userUpdateServerTextBox");
            this.userUpdateServerTextBox.Name = "userUpdateServerTextBox";
            // 
            // userUpdateServerLabel
            // 
            resources.ApplyResources(this.userUpdateServerLabel, "userUpdateServerLabel");
            this.userUpdateServerLabel.Name = "userUpdateServerLabel";
            // 
            // updateServerTextBox
            // 
            resources.ApplyResources(this.updateServerTextBox, "updateServerTextBox");
            this.updateServerTextBox.Name = "updateServerTextBox";
            // 
            // updateServerLabel
            // 
            resources.ApplyResources(this.updateServerLabel, "updateServerLabel");
            this.updateServerLabel.Name = "updateServerLabel";
            // 
            // platformTextBox
            // 
            resources.ApplyResources(this.platformTextBox, "platformTextBox");
            this.platformTextBox.Name = "platformTextBox";
            // 
            // platformLabel
            // 
            resources.ApplyResources(this.platformLabel, "platformLabel");
            this.platformLabel.Name = "platformLabel";
            // 
            // softwareNamTextBox
            // 
            resources.ApplyResources(this.softwareNamTextBox, "softwareNamTextBox");
            this.softwareNamTextBox.Name = "softwareNamTextBox";
            // 
            // softwareNameLabel
            // 
            resources.ApplyResources(this.softwareNameLabel, "softwareNameLabel");
            this.softwareNameLabel.Name = "softwareNameLabel";
            // 
            // versionTextBox
            // 
            resources.ApplyResources(this.versionTextBox, "versionTextBox");
            this.versionTextBox.Name = "versionTextBox";
            // 
            // versionLabel
            // 
            resources.ApplyResources(this.versionLabel, "versionLabel");
            this.versionLabel.Name = "versionLabel";
            // 
            // executionTabPage
            // 
            this.executionTabPage.Controls.Add(this.authenticationComboBox);
            this.executionTabPage.Controls.Add(this.authenticationLabel);
            this.executionTabPage.Controls.Add(this.credentialUserLabel);
            this.executionTabPage.Controls.Add(this.credentialPasswordLabel);
            this.executionTabPage.Controls.Add(this.credentialUserTextBox);
            this.executionTabPage.Controls.Add(this.credentialPasswordTextBox);
            this.executionTabPage.Controls.Add(this.useImpersonationCheckBox);
            this.executionTabPage.Controls.Add(this.deactivateElevationCheckBox);
            resources.ApplyResources(this.executionTabPage, "executionTabPage");
            this.executionTabPage.Name = "executionTabPage";
            this.executionTabPage.UseVisualStyleBackColor = true;
            // 
            // authenticationComboBox
            // 
            resources.ApplyResources(this.authenticationComboBox, "authenticationComboBox");
            this.authenticationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.authenticationComboBox.FormattingEnabled = true;
            this.authenticationComboBox.Name = "authenticationComboBox";
            // 
            // authenticationLabel
            // 
            resources.ApplyResources(this.authenticationLabel, "authenticationLabel");
            this.authenticationLabel.Name = "authenticationLabel";
            // 
            // credentialUserLabel
            // 
            resources.ApplyResources(this.credentialUserLabel, "credentialUserLabel");
            this.credentialUserLabel.Name = "credentialUserLabel";
            // 
            // credentialPasswordLabel
            // 
            resources.ApplyResources(this.credentialPasswordLabel, "credentialPasswordLabel");
            this.credentialPasswordLabel.Name = "credentialPasswordLabel";
            // 
            // credentialUserTextBox
            // 
            resources.ApplyResources(this.credentialUserTextBox, "credentialUserTextBox");
            this.credentialUserTextBox.Name = "credentialUserTextBox";
            // 
            // credentialPasswordTextBox
            // 
            resources.ApplyResources(this.credentialPasswordTextBox, "credentialPasswordTextBox");
            this.credentialPasswordTextBox.Name = "credentialPasswordTextBox";
            // 
            // useImpersonationCheckBox
            // 
            resources.ApplyResources(this.useImpersonationCheckBox, "useImpersonationCheckBox");
            this.useImpersonationCheckBox.Name = "useImpersonationCheckBox";
            this.useImpersonationCheckBox.UseVisualStyleBackColor = true;
            // 
            // deactivateElevationCheckBox
            // 
            resources.ApplyResources(this.deactivateElevationCheckBox, "deactivateElevationCheckBox");
            this.deactivateElevationCheckBox.Name = "deactivateElevationCheckBox";
            this.deactivateElevationCheckBox.UseVisualStyleBackColor = true;
            // 
            // proxyTabPage
            // 
            this.proxyTabPage.Controls.Add(this.proxyAuthenticationComboBox);
            this.proxyTabPage.Controls.Add(this.proxyAuthenticationLabel);
            this.proxyTabPage.Controls.Add(this.proxyUserLabel);
            this.proxyTabPage.Controls.Add(this.proxyScriptTextBox);
            this.proxyTabPage.Controls.Add(this.proxyHostTextBox);
            this.proxyTabPage.Controls.Add(this.proxyPasswordLabel);
            this.proxyTabPage.Controls.Add(this.proxySelectionComboBox);
            this.proxyTabPage.Controls.Add(this.proxyUserTextBox);
            this.proxyTabPage.Controls.Add(this.proxyPasswordTextBox);
            this.proxyTabPage.Controls.Add(this.proxyLabel);
            this.proxyTabPage.Controls.Add(this.proxyHostLabel);
            this.proxyTabPage.Controls.Add(this.proxyPortNumericUpDown);
            this.proxyTabPage.Controls.Add(this.proxyScriptLabel);
            resources.ApplyResources(this.proxyTabPage, "proxyTabPage");
            this.proxyTabPage.Name = "proxyTabPage";
            this.proxyTabPage.UseVisualStyleBackColor = true;
            // 
            // proxyAuthenticationComboBox
            // 
            resources.ApplyResources(this.proxyAuthenticationComboBox, "proxyAuthenticationComboBox");
            this.proxyAuthenticationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.proxyAuthenticationComboBox.FormattingEnabled = true;
            this.proxyAuthenticationComboBox.Name = "proxyAuthenticationComboBox";
            // 
            // proxyAuthenticationLabel
            // 
            resources.ApplyResources(this.proxyAuthenticationLabel, "proxyAuthenticationLabel");
            this.proxyAuthenticationLabel.Name = "proxyAuthenticationLabel";
            // 
            // proxyScriptTextBox
            // 
            resources.ApplyResources(this.proxyScriptTextBox, "proxyScriptTextBox");
            this.proxyScriptTextBox.Name = "proxyScriptTextBox";
            // 
            // proxySelectionComboBox
            // 
            resources.ApplyResources(this.proxySelectionComboBox, "proxySelectionComboBox");
            this.proxySelectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.proxySelectionComboBox.FormattingEnabled = true;
            this.proxySelectionComboBox.Name = "proxySelectionComboBox";
            // 
            // proxyLabel
            // 
            resources.ApplyResources(this.proxyLabel, "proxyLabel");
            this.proxyLabel.Name = "proxyLabel";
            // 
            // exeNameLabel
            // 
            resources.ApplyResources(this.exeNameLabel, "exeNameLabel");
            this.exeNameLabel.Name = "exeNameLabel";
            // 
            // exeNameTextBox
            // 
            resources.ApplyResources(this.exeNameTextBox, "exeNameTextBox");
            this.exeNameTextBox.Name = "exeNameTextBox";
            // 
            // SettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settingsTabControl);
            this.Controls.Add(this.saveCloseButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.proxyPortNumericUpDown)).EndInit();
            this.settingsTabControl.ResumeLayout(false);
            this.specificationPage.ResumeLayout(false);
            this.specificationPage.PerformLayout();
            this.executionTabPage.ResumeLayout(false);
            this.executionTabPage.PerformLayout();
            this.proxyTabPage.ResumeLayout(false);
            this.proxyTabPage.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
