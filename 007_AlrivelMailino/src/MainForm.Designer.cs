namespace Alrivel.Mailino
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeLicenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logGroupBox = new Alrivel.Jade.JadeGroupBox();
            this.logTextBox = new Alrivel.Jade.JadeTextBox();
            this.messageGroupBox = new Alrivel.Jade.JadeGroupBox();
            this.fromLabel = new Alrivel.Jade.JadeLabel();
            this.subjectTextBox = new Alrivel.Jade.JadeTextBox();
            this.bodyTextBox = new Alrivel.Jade.JadeTextBox();
            this.toTextBox = new Alrivel.Jade.JadeTextBox();
            this.toLabel = new Alrivel.Jade.JadeLabel();
            this.fromTextBox = new Alrivel.Jade.JadeTextBox();
            this.subjectLabel = new Alrivel.Jade.JadeLabel();
            this.bodyLabel = new Alrivel.Jade.JadeLabel();
            this.sendButton = new Alrivel.Jade.JadeButton();
            this.providerGroupBox = new Alrivel.Jade.JadeGroupBox();
            this.passwordTextBox = new Alrivel.Jade.JadeTextBox();
            this.serverTextBox = new Alrivel.Jade.JadeTextBox();
            this.userTextBox = new Alrivel.Jade.JadeTextBox();
            this.passwordLabel = new Alrivel.Jade.JadeLabel();
            this.userLabel = new Alrivel.Jade.JadeLabel();
            this.timeoutLabel = new Alrivel.Jade.JadeLabel();
            this.portLabel = new Alrivel.Jade.JadeLabel();
            this.serverLabel = new Alrivel.Jade.JadeLabel();
            this.timeoutNumeric = new Alrivel.Jade.JadeNumericUpDown();
            this.portNumeric = new Alrivel.Jade.JadeNumericUpDown();
            this.useSslCheckBox = new Alrivel.Jade.JadeCheckBox();
            this.webBanner = new Alrivel.Jade.Pebbles.Object.WebBannerPictureBox();
            this.mainErrorProvider = new Alrivel.Jade.Pebbles.Object.ExtendedErrorProvider(this.components);
            this.mainStatusStrip = new Alrivel.Jade.JadeStatusStrip();
            this.fillerStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.messageDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.newUpdatesAvailableStatusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expirationMessageStatusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesWorker = new System.ComponentModel.BackgroundWorker();
            this.mainMenuStrip.SuspendLayout();
            this.logGroupBox.SuspendLayout();
            this.messageGroupBox.SuspendLayout();
            this.providerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.portNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.webBanner)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainErrorProvider)).BeginInit();
            this.mainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.qToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // qToolStripMenuItem
            // 
            this.qToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.qToolStripMenuItem.Image = global::Alrivel.Mailino.Properties.Resources.Q16x16;
            this.qToolStripMenuItem.Name = "qToolStripMenuItem";
            resources.ApplyResources(this.qToolStripMenuItem, "qToolStripMenuItem");
            this.qToolStripMenuItem.Click += new System.EventHandler(this.qToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.upgradeLicenceToolStripMenuItem,
            this.visitWebsiteToolStripMenuItem,
            this.sendFeedbackToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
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
            // visitWebsiteToolStripMenuItem
            // 
            this.visitWebsiteToolStripMenuItem.Name = "visitWebsiteToolStripMenuItem";
            resources.ApplyResources(this.visitWebsiteToolStripMenuItem, "visitWebsiteToolStripMenuItem");
            this.visitWebsiteToolStripMenuItem.Click += new System.EventHandler(this.visitWebsiteToolStripMenuItem_Click);
            // 
            // sendFeedbackToolStripMenuItem
            // 
            this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
            resources.ApplyResources(this.sendFeedbackToolStripMenuItem, "sendFeedbackToolStripMenuItem");
            this.sendFeedbackToolStripMenuItem.Click += new System.EventHandler(this.sendFeedbackToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // logGroupBox
            // 
            resources.ApplyResources(this.logGroupBox, "logGroupBox");
            this.logGroupBox.Controls.Add(this.logTextBox);
            this.logGroupBox.IsExpanded = true;
            this.logGroupBox.Name = "logGroupBox";
            this.logGroupBox.TabStop = false;
            // 
            // logTextBox
            // 
            resources.ApplyResources(this.logTextBox, "logTextBox");
            this.logTextBox.BackColor = System.Drawing.Color.White;
            this.logTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ReadOnly = true;
            // 
            // messageGroupBox
            // 
            resources.ApplyResources(this.messageGroupBox, "messageGroupBox");
            this.messageGroupBox.Controls.Add(this.fromLabel);
            this.messageGroupBox.Controls.Add(this.subjectTextBox);
            this.messageGroupBox.Controls.Add(this.bodyTextBox);
            this.messageGroupBox.Controls.Add(this.toTextBox);
            this.messageGroupBox.Controls.Add(this.toLabel);
            this.messageGroupBox.Controls.Add(this.fromTextBox);
            this.messageGroupBox.Controls.Add(this.subjectLabel);
            this.messageGroupBox.Controls.Add(this.bodyLabel);
            this.messageGroupBox.IsExpanded = true;
            this.messageGroupBox.Name = "messageGroupBox";
            this.messageGroupBox.TabStop = false;
            // 
            // fromLabel
            // 
            resources.ApplyResources(this.fromLabel, "fromLabel");
            this.fromLabel.Name = "fromLabel";
            // 
            // subjectTextBox
            // 
            resources.ApplyResources(this.subjectTextBox, "subjectTextBox");
            this.subjectTextBox.BackColor = System.Drawing.Color.White;
            this.subjectTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.subjectTextBox.Name = "subjectTextBox";
            // 
            // bodyTextBox
            // 
            resources.ApplyResources(this.bodyTextBox, "bodyTextBox");
            this.bodyTextBox.BackColor = System.Drawing.Color.White;
            this.bodyTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.bodyTextBox.Name = "bodyTextBox";
            // 
            // toTextBox
            // 
            resources.ApplyResources(this.toTextBox, "toTextBox");
            this.toTextBox.BackColor = System.Drawing.Color.White;
            this.toTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.toTextBox.Name = "toTextBox";
            this.toTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.toTextBox_Validating);
            // 
            // toLabel
            // 
            resources.ApplyResources(this.toLabel, "toLabel");
            this.toLabel.Name = "toLabel";
            // 
            // fromTextBox
            // 
            resources.ApplyResources(this.fromTextBox, "fromTextBox");
            this.fromTextBox.BackColor = System.Drawing.Color.White;
            this.fromTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.fromTextBox.Name = "fromTextBox";
            this.fromTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.fromTextBox_Validating);
            // 
            // subjectLabel
            // 
            resources.ApplyResources(this.subjectLabel, "subjectLabel");
            this.subjectLabel.Name = "subjectLabel";
            // 
            // bodyLabel
            // 
            resources.ApplyResources(this.bodyLabel, "bodyLabel");
            this.bodyLabel.Name = "bodyLabel";
            // 
            // sendButton
            // 
            resources.ApplyResources(this.sendButton, "sendButton");
            this.sendButton.Name = "sendButton";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // providerGroupBox
            // 
            resources.ApplyResources(this.providerGroupBox, "providerGroupBox");
            this.providerGroupBox.Controls.Add(this.passwordTextBox);
            this.providerGroupBox.Controls.Add(this.serverTextBox);
            this.providerGroupBox.Controls.Add(this.userTextBox);
            this.providerGroupBox.Controls.Add(this.passwordLabel);
            this.providerGroupBox.Controls.Add(this.userLabel);
            this.providerGroupBox.Controls.Add(this.timeoutLabel);
            this.providerGroupBox.Controls.Add(this.portLabel);
            this.providerGroupBox.Controls.Add(this.serverLabel);
            this.providerGroupBox.Controls.Add(this.timeoutNumeric);
            this.providerGroupBox.Controls.Add(this.portNumeric);
            this.providerGroupBox.Controls.Add(this.useSslCheckBox);
            this.providerGroupBox.IsExpanded = true;
            this.providerGroupBox.Name = "providerGroupBox";
            this.providerGroupBox.TabStop = false;
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.BackColor = System.Drawing.Color.White;
            this.passwordTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            // 
            // serverTextBox
            // 
            resources.ApplyResources(this.serverTextBox, "serverTextBox");
            this.serverTextBox.BackColor = System.Drawing.Color.White;
            this.serverTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.serverTextBox_Validating);
            // 
            // userTextBox
            // 
            resources.ApplyResources(this.userTextBox, "userTextBox");
            this.userTextBox.BackColor = System.Drawing.Color.White;
            this.userTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.userTextBox.Name = "userTextBox";
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // userLabel
            // 
            resources.ApplyResources(this.userLabel, "userLabel");
            this.userLabel.Name = "userLabel";
            // 
            // timeoutLabel
            // 
            resources.ApplyResources(this.timeoutLabel, "timeoutLabel");
            this.timeoutLabel.Name = "timeoutLabel";
            // 
            // portLabel
            // 
            resources.ApplyResources(this.portLabel, "portLabel");
            this.portLabel.Name = "portLabel";
            // 
            // serverLabel
            // 
            resources.ApplyResources(this.serverLabel, "serverLabel");
            this.serverLabel.Name = "serverLabel";
            // 
            // timeoutNumeric
            // 
            resources.ApplyResources(this.timeoutNumeric, "timeoutNumeric");
            this.timeoutNumeric.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.timeoutNumeric.Name = "timeoutNumeric";
            this.timeoutNumeric.Value = new decimal(new int[] {
            60000,
            0,
            0,
            0});
            // 
            // portNumeric
            // 
            resources.ApplyResources(this.portNumeric, "portNumeric");
            this.portNumeric.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.portNumeric.Name = "portNumeric";
            this.portNumeric.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // useSslCheckBox
            // 
            resources.ApplyResources(this.useSslCheckBox, "useSslCheckBox");
            this.useSslCheckBox.Name = "useSslCheckBox";
            this.useSslCheckBox.UseVisualStyleBackColor = true;
            this.useSslCheckBox.CheckedChanged += new System.EventHandler(this.useSslCheckBox_CheckedChanged);
            // 
            // webBanner
            // 
            resources.ApplyResources(this.webBanner, "webBanner");
            this.webBanner.IntervalSeconds = 60;
            this.webBanner.MaximumSize = new System.Drawing.Size(100, 30);
            this.webBanner.MinimumSize = new System.Drawing.Size(100, 30);
            this.webBanner.Name = "webBanner";
            this.webBanner.TabStop = false;
            this.webBanner.VisibleOnException = false;
            // 
            // mainErrorProvider
            // 
            this.mainErrorProvider.ContainerControl = this;
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fillerStatusLabel,
            this.messageDropDownButton});
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.Name = "mainStatusStrip";
            // 
            // fillerStatusLabel
            // 
            this.fillerStatusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.fillerStatusLabel.Name = "fillerStatusLabel";
            resources.ApplyResources(this.fillerStatusLabel, "fillerStatusLabel");
            this.fillerStatusLabel.Spring = true;
            // 
            // messageDropDownButton
            // 
            this.messageDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.messageDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newUpdatesAvailableStatusItem,
            this.expirationMessageStatusItem});
            resources.ApplyResources(this.messageDropDownButton, "messageDropDownButton");
            this.messageDropDownButton.Name = "messageDropDownButton";
            // 
            // newUpdatesAvailableStatusItem
            // 
            this.newUpdatesAvailableStatusItem.Name = "newUpdatesAvailableStatusItem";
            resources.ApplyResources(this.newUpdatesAvailableStatusItem, "newUpdatesAvailableStatusItem");
            this.newUpdatesAvailableStatusItem.Click += new System.EventHandler(this.newUpdatesAvailableStatusItem_Click);
            // 
            // expirationMessageStatusItem
            // 
            this.expirationMessageStatusItem.Name = "expirationMessageStatusItem";
            resources.ApplyResources(this.expirationMessageStatusItem, "expirationMessageStatusItem");
            this.expirationMessageStatusItem.Click += new System.EventHandler(this.expirationMessageStatusItem_Click);
            // 
            // checkForUpdatesWorker
            // 
            this.checkForUpdatesWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.checkForUpdatesWorker_DoWork);
            this.checkForUpdatesWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.checkForUpdatesWorker_RunWorkerCompleted);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBanner);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.logGroupBox);
            this.Controls.Add(this.messageGroupBox);
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.providerGroupBox);
            this.Controls.Add(this.mainMenuStrip);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.logGroupBox.ResumeLayout(false);
            this.logGroupBox.PerformLayout();
            this.messageGroupBox.ResumeLayout(false);
            this.messageGroupBox.PerformLayout();
            this.providerGroupBox.ResumeLayout(false);
            this.providerGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeoutNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.portNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.webBanner)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainErrorProvider)).EndInit();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Alrivel.Jade.JadeTextBox subjectTextBox;
        private Alrivel.Jade.JadeTextBox passwordTextBox;
        private Alrivel.Jade.JadeTextBox toTextBox;
        private Alrivel.Jade.JadeTextBox fromTextBox;
        private Alrivel.Jade.JadeLabel bodyLabel;
        private Alrivel.Jade.JadeTextBox userTextBox;
        private Alrivel.Jade.JadeLabel subjectLabel;
        private Alrivel.Jade.JadeLabel toLabel;
        private Alrivel.Jade.JadeLabel passwordLabel;
        private Alrivel.Jade.JadeLabel fromLabel;
        private Alrivel.Jade.JadeButton sendButton;
        private Alrivel.Jade.JadeGroupBox providerGroupBox;
        private Alrivel.Jade.JadeLabel userLabel;
        private Alrivel.Jade.JadeLabel portLabel;
        private Alrivel.Jade.JadeLabel serverLabel;
        private Alrivel.Jade.JadeNumericUpDown portNumeric;
        private Alrivel.Jade.JadeCheckBox useSslCheckBox;
        private Alrivel.Jade.JadeTextBox bodyTextBox;
        private Alrivel.Jade.JadeTextBox serverTextBox;
        private Alrivel.Jade.JadeGroupBox messageGroupBox;
        private Alrivel.Jade.JadeGroupBox logGroupBox;
        private Alrivel.Jade.JadeTextBox logTextBox;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private Alrivel.Jade.Pebbles.Object.ExtendedErrorProvider mainErrorProvider;
        private Alrivel.Jade.Pebbles.Object.WebBannerPictureBox webBanner;
        private Alrivel.Jade.JadeStatusStrip mainStatusStrip;
        private System.Windows.Forms.ToolStripDropDownButton messageDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem newUpdatesAvailableStatusItem;
        private System.Windows.Forms.ToolStripMenuItem expirationMessageStatusItem;
        private System.Windows.Forms.ToolStripStatusLabel fillerStatusLabel;
        private System.ComponentModel.BackgroundWorker checkForUpdatesWorker;
        private Alrivel.Jade.JadeLabel timeoutLabel;
        private Alrivel.Jade.JadeNumericUpDown timeoutNumeric;
        private System.Windows.Forms.ToolStripMenuItem sendFeedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visitWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradeLicenceToolStripMenuItem;
    }
}
