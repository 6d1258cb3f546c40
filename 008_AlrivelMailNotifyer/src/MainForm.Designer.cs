namespace Alrivel.MailNotifyer
{
  partial class MainForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
      this.trayContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.checkNowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
      this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.upgradeLicenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.visitWebseiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.intervalTimer = new System.Windows.Forms.Timer(this.components);
      this.autoCloseCheck = new Alrivel.Jade.JadeCheckBox();
      this.intervalNumeric = new Alrivel.Jade.JadeNumericUpDown();
      this.minutesLabel = new Alrivel.Jade.JadeLabel();
      this.intervalLabel = new Alrivel.Jade.JadeLabel();
      this.portNumeric = new Alrivel.Jade.JadeNumericUpDown();
      this.useSslCheck = new Alrivel.Jade.JadeCheckBox();
      this.portLabel = new Alrivel.Jade.JadeLabel();
      this.passwordLabel = new Alrivel.Jade.JadeLabel();
      this.usernameLabel = new Alrivel.Jade.JadeLabel();
      this.serverLabel = new Alrivel.Jade.JadeLabel();
      this.passwordTb = new Alrivel.Jade.JadeTextBox();
      this.usernameTb = new Alrivel.Jade.JadeTextBox();
      this.serverTb = new Alrivel.Jade.JadeTextBox();
      this.cancelBtn = new Alrivel.Jade.JadeButton();
      this.okBtn = new Alrivel.Jade.JadeButton();
      this.appSettingsPanel = new Alrivel.Jade.JadeGroupBox();
      this.mailSettingsPanel = new Alrivel.Jade.JadeGroupBox();
      this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.trayContextMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.intervalNumeric)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.portNumeric)).BeginInit();
      this.appSettingsPanel.SuspendLayout();
      this.mailSettingsPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // notifyIcon
      // 
      this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
      resources.ApplyResources(this.notifyIcon, "notifyIcon");
      this.notifyIcon.ContextMenuStrip = this.trayContextMenu;
      this.notifyIcon.BalloonTipClosed += new System.EventHandler(this.notifyIcon_BalloonTipClosed);
      this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
      // 
      // trayContextMenu
      // 
      this.trayContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkNowToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.manualToolStripMenuItem,
            this.upgradeLicenceToolStripMenuItem,
            this.sendFeedbackToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.visitWebseiteToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
      this.trayContextMenu.Name = "trayContextMenu";
      resources.ApplyResources(this.trayContextMenu, "trayContextMenu");
      // 
      // checkNowToolStripMenuItem
      // 
      this.checkNowToolStripMenuItem.Name = "checkNowToolStripMenuItem";
      resources.ApplyResources(this.checkNowToolStripMenuItem, "checkNowToolStripMenuItem");
      this.checkNowToolStripMenuItem.Click += new System.EventHandler(this.checkNowToolStripMenuItem_Click);
      // 
      // settingsToolStripMenuItem
      // 
      this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
      resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
      this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
      // 
      // manualToolStripMenuItem
      // 
      this.manualToolStripMenuItem.Name = "manualToolStripMenuItem";
      resources.ApplyResources(this.manualToolStripMenuItem, "manualToolStripMenuItem");
      this.manualToolStripMenuItem.Click += new System.EventHandler(this.manualToolStripMenuItem_Click);
      // 
      // upgradeLicenceToolStripMenuItem
      // 
      this.upgradeLicenceToolStripMenuItem.Name = "upgradeLicenceToolStripMenuItem";
      resources.ApplyResources(this.upgradeLicenceToolStripMenuItem, "upgradeLicenceToolStripMenuItem");
      this.upgradeLicenceToolStripMenuItem.Click += new System.EventHandler(this.upgradeLicenceToolStripMenuItem_Click);
      // 
      // sendFeedbackToolStripMenuItem
      // 
      this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
      resources.ApplyResources(this.sendFeedbackToolStripMenuItem, "sendFeedbackToolStripMenuItem");
      this.sendFeedbackToolStripMenuItem.Click += new System.EventHandler(this.sendFeedbackToolStripMenuItem_Click);
      // 
      // visitWebseiteToolStripMenuItem
      // 
      this.visitWebseiteToolStripMenuItem.Name = "visitWebseiteToolStripMenuItem";
      resources.ApplyResources(this.visitWebseiteToolStripMenuItem, "visitWebseiteToolStripMenuItem");
      this.visitWebseiteToolStripMenuItem.Click += new System.EventHandler(this.visitWebsiteToolStripMenuItem_Click);
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      // 
      // exitToolStripMenuItem
      // 
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // intervalTimer
      // 
      this.intervalTimer.Tick += new System.EventHandler(this.intervalTimer_Tick);
      // 
      // autoCloseCheck
      // 
      resources.ApplyResources(this.autoCloseCheck, "autoCloseCheck");
      this.autoCloseCheck.Checked = global::Alrivel.MailNotifyer.Properties.Settings.Default.AutoClose;
      this.autoCloseCheck.CheckState = System.Windows.Forms.CheckState.Checked;
      this.autoCloseCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.MailNotifyer.Properties.Settings.Default, "AutoClose", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.autoCloseCheck.Name = "autoCloseCheck";
      this.autoCloseCheck.UseVisualStyleBackColor = true;
      // 
      // intervalNumeric
      // 
      this.intervalNumeric.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::Alrivel.MailNotifyer.Properties.Settings.Default, "Interval", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      resources.ApplyResources(this.intervalNumeric, "intervalNumeric");
      this.intervalNumeric.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
      this.intervalNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
      this.intervalNumeric.Name = "intervalNumeric";
      this.intervalNumeric.Value = global::Alrivel.MailNotifyer.Properties.Settings.Default.Interval;
      // 
      // minutesLabel
      // 
      resources.ApplyResources(this.minutesLabel, "minutesLabel");
      this.minutesLabel.Name = "minutesLabel";
      // 
      // intervalLabel
      // 
      resources.ApplyResources(this.intervalLabel, "intervalLabel");
      this.intervalLabel.Name = "intervalLabel";
      // 
      // portNumeric
      // 
      this.portNumeric.DataBindings.Add(new System.Windows.Forms.Binding("Value", global::Alrivel.MailNotifyer.Properties.Settings.Default, "Pop3Port", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      resources.ApplyResources(this.portNumeric, "portNumeric");
      this.portNumeric.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this.portNumeric.Name = "portNumeric";
      this.portNumeric.Value = global::Alrivel.MailNotifyer.Properties.Settings.Default.Pop3Port;
      // 
      // useSslCheck
      // 
      resources.ApplyResources(this.useSslCheck, "useSslCheck");
      this.useSslCheck.Checked = global::Alrivel.MailNotifyer.Properties.Settings.Default.Pop3UseSsl;
      this.useSslCheck.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::Alrivel.MailNotifyer.Properties.Settings.Default, "Pop3UseSsl", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.useSslCheck.Name = "useSslCheck";
      this.useSslCheck.UseVisualStyleBackColor = true;       
      // 
      // portLabel
      // 
      resources.ApplyResources(this.portLabel, "portLabel");
      this.portLabel.Name = "portLabel";
      // 
      // passwordLabel
      // 
      resources.ApplyResources(this.passwordLabel, "passwordLabel");
      this.passwordLabel.Name = "passwordLabel";
      // 
      // usernameLabel
      // 
      resources.ApplyResources(this.usernameLabel, "usernameLabel");
      this.usernameLabel.Name = "usernameLabel";
      // 
      // serverLabel
      // 
      resources.ApplyResources(this.serverLabel, "serverLabel");
      this.serverLabel.Name = "serverLabel";
      // 
      // passwordTb
      // 
      this.passwordTb.BackColor = System.Drawing.Color.White;
      this.passwordTb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
      resources.ApplyResources(this.passwordTb, "passwordTb");
      this.passwordTb.Name = "passwordTb";
      this.passwordTb.UseSystemPasswordChar = true;
      // 
      // usernameTb
      // 
      this.usernameTb.BackColor = System.Drawing.Color.White;
      this.usernameTb.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Alrivel.MailNotifyer.Properties.Settings.Default, "Pop3User", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.usernameTb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
      resources.ApplyResources(this.usernameTb, "usernameTb");
      this.usernameTb.Name = "usernameTb";
      this.usernameTb.Text = global::Alrivel.MailNotifyer.Properties.Settings.Default.Pop3User;
      // 
      // serverTb
      // 
      this.serverTb.BackColor = System.Drawing.Color.White;
      this.serverTb.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Alrivel.MailNotifyer.Properties.Settings.Default, "Pop3Server", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
      this.serverTb.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
      resources.ApplyResources(this.serverTb, "serverTb");
      this.serverTb.Name = "serverTb";
      this.serverTb.Text = global::Alrivel.MailNotifyer.Properties.Settings.Default.Pop3Server;
      // 
      // cancelBtn
      // 
      resources.ApplyResources(this.cancelBtn, "cancelBtn");
      this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.UseVisualStyleBackColor = true;
      this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
      // 
      // okBtn
      // 
      resources.ApplyResources(this.okBtn, "okBtn");
      this.okBtn.Name = "okBtn";
      this.okBtn.UseVisualStyleBackColor = true;
      this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
      // 
      // appSettingsPanel
      // 
      resources.ApplyResources(this.appSettingsPanel, "appSettingsPanel");
      this.appSettingsPanel.Controls.Add(this.autoCloseCheck);
      this.appSettingsPanel.Controls.Add(this.intervalLabel);
      this.appSettingsPanel.Controls.Add(this.intervalNumeric);
      this.appSettingsPanel.Controls.Add(this.minutesLabel);
      this.appSettingsPanel.IsExpanded = true;
      this.appSettingsPanel.Name = "appSettingsPanel";
      this.appSettingsPanel.TabStop = false;
      // 
      // mailSettingsPanel
      // 
      resources.ApplyResources(this.mailSettingsPanel, "mailSettingsPanel");
      this.mailSettingsPanel.Controls.Add(this.portNumeric);
      this.mailSettingsPanel.Controls.Add(this.serverLabel);
      this.mailSettingsPanel.Controls.Add(this.useSslCheck);
      this.mailSettingsPanel.Controls.Add(this.serverTb);
      this.mailSettingsPanel.Controls.Add(this.portLabel);
      this.mailSettingsPanel.Controls.Add(this.usernameTb);
      this.mailSettingsPanel.Controls.Add(this.passwordLabel);
      this.mailSettingsPanel.Controls.Add(this.passwordTb);
      this.mailSettingsPanel.Controls.Add(this.usernameLabel);
      this.mailSettingsPanel.IsExpanded = true;
      this.mailSettingsPanel.Name = "mailSettingsPanel";
      this.mailSettingsPanel.TabStop = false;
      // 
      // checkForUpdatesToolStripMenuItem
      // 
      this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
      resources.ApplyResources(this.checkForUpdatesToolStripMenuItem, "checkForUpdatesToolStripMenuItem");
      this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
      // 
      // MainForm
      // 
      resources.ApplyResources(this, "$this");      
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelBtn;
      this.Controls.Add(this.appSettingsPanel);
      this.Controls.Add(this.mailSettingsPanel);
      this.Controls.Add(this.okBtn);
      this.Controls.Add(this.cancelBtn);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MainForm";
      this.ShowIcon = false;
      this.Shown += new System.EventHandler(this.MainForm_Shown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
      this.trayContextMenu.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.intervalNumeric)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.portNumeric)).EndInit();
      this.appSettingsPanel.ResumeLayout(false);
      this.appSettingsPanel.PerformLayout();
      this.mailSettingsPanel.ResumeLayout(false);
      this.mailSettingsPanel.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.NotifyIcon notifyIcon;
    private System.Windows.Forms.Timer intervalTimer;
    private System.Windows.Forms.ContextMenuStrip trayContextMenu;
    private System.Windows.Forms.ToolStripMenuItem checkNowToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
    private Jade.JadeNumericUpDown intervalNumeric;
    private Jade.JadeLabel intervalLabel;
    private Jade.JadeCheckBox useSslCheck;
    private Jade.JadeLabel usernameLabel;
    private Jade.JadeLabel serverLabel;
    private Jade.JadeTextBox usernameTb;
    private Jade.JadeTextBox serverTb;
    private Jade.JadeButton cancelBtn;
    private Jade.JadeButton okBtn;
    private Jade.JadeLabel passwordLabel;
    private Jade.JadeTextBox passwordTb;
    private Jade.JadeLabel minutesLabel;
    private Jade.JadeNumericUpDown portNumeric;
    private Jade.JadeLabel portLabel;
    private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
    private Jade.JadeCheckBox autoCloseCheck;
    private Jade.JadeGroupBox appSettingsPanel;
    private Jade.JadeGroupBox mailSettingsPanel;
    private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem sendFeedbackToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem visitWebseiteToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem upgradeLicenceToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
  }
}
