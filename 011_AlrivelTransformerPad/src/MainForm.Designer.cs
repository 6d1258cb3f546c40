namespace Alrivel.TransformerPad
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.splitContainer1 = new Alrivel.Jade.JadeSplitContainer();
            this.expressionBox = new Alrivel.Jade.JadeRichTextBox();
            this.splitContainer2 = new Alrivel.Jade.JadeSplitContainer();
            this.optionPanel = new Alrivel.Jade.JadePanel();
            this.sinkTabControl = new Alrivel.Jade.JadeTabControl();
            this.sinkPage = new Alrivel.Jade.JadeTabPage();
            this.sinkNew = new Alrivel.Jade.JadeButton();
            this.sinkSave = new Alrivel.Jade.JadeButton();
            this.sinkTryReorganize = new Alrivel.Jade.JadeButton();
            this.sinkBox = new Alrivel.Jade.JadeRichTextBox();
            this.tabImageList = new System.Windows.Forms.ImageList(this.components);
            this.webBanner = new Alrivel.Jade.Pebbles.Object.WebBannerPictureBox();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.executeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cleanQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadExampleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeLicenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.qToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new Alrivel.Jade.JadeStatusStrip();
            this.toolStripStatusFillerLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.messageDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.newUpdatesAvailableStatusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expirationMessageStatusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cleanFormatToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.methodCombo = new System.Windows.Forms.ToolStripComboBox();
            this.executeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.checkForUpdatesWorker = new System.ComponentModel.BackgroundWorker();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.sinkTabControl.SuspendLayout();
            this.sinkPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.webBanner)).BeginInit();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.expressionBox);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            // 
            // expressionBox
            // 
            this.expressionBox.AcceptsTab = true;
            this.expressionBox.ActionMenuText = "";
            this.expressionBox.BackColor = System.Drawing.Color.White;
            this.expressionBox.BoldMenuText = "";
            this.expressionBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.expressionBox.BulletsOnOffMenuText = "";
            this.expressionBox.CleanMenuText = "";
            this.expressionBox.CopyMenuText = "";
            this.expressionBox.CutMenuText = "";
            this.expressionBox.DeleteMenuText = "";
            resources.ApplyResources(this.expressionBox, "expressionBox");
            this.expressionBox.FontMenuText = "";
            this.expressionBox.ForeColor = System.Drawing.Color.FromArgb(40, 51, 102);
            this.expressionBox.FormatMenuText = "";
            this.expressionBox.HighlightMenuText = "";
            this.expressionBox.InsertMenuText = "";
            this.expressionBox.ItalicMenuText = "";
            this.expressionBox.LargerIndentMenuText = "";
            this.expressionBox.LargeSizeMenuText = "";
            this.expressionBox.Name = "expressionBox";
            this.expressionBox.RegularSizeMenuText = "";
            this.expressionBox.SelectAllMenuText = "";
            this.expressionBox.SizeMenuText = "";
            this.expressionBox.SmallerIndentMenuText = "";
            this.expressionBox.SmallSizeMenuText = "";
            this.expressionBox.StrikeOutMenuText = "";
            this.expressionBox.UnderlineMenuText = "";
            this.expressionBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.expressionBox_KeyDown);
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.optionPanel);
            this.splitContainer2.Panel2.Controls.Add(this.sinkTabControl);
            // 
            // optionPanel
            // 
            resources.ApplyResources(this.optionPanel, "optionPanel");
            this.optionPanel.Name = "optionPanel";
            // 
            // sinkTabControl
            // 
            this.sinkTabControl.Controls.Add(this.sinkPage);
            resources.ApplyResources(this.sinkTabControl, "sinkTabControl");
            this.sinkTabControl.ImageList = this.tabImageList;
            this.sinkTabControl.Name = "sinkTabControl";
            this.sinkTabControl.SelectedIndex = 0;
            // 
            // sinkPage
            // 
            this.sinkPage.Controls.Add(this.sinkNew);
            this.sinkPage.Controls.Add(this.sinkSave);
            this.sinkPage.Controls.Add(this.sinkTryReorganize);
            this.sinkPage.Controls.Add(this.sinkBox);
            resources.ApplyResources(this.sinkPage, "sinkPage");
            this.sinkPage.Name = "sinkPage";
            this.sinkPage.UseVisualStyleBackColor = true;
            // 
            // sinkNew
            // 
            resources.ApplyResources(this.sinkNew, "sinkNew");
            this.sinkNew.Image = Alrivel.TransformerPad.Properties.Resources.New_Image;
            this.sinkNew.Name = "sinkNew";
            this.sinkNew.UseVisualStyleBackColor = true;
            this.sinkNew.Click += new System.EventHandler(this.sinkNew_Click);
            // 
            // sinkSave
            // 
            resources.ApplyResources(this.sinkSave, "sinkSave");
            this.sinkSave.Image = Alrivel.TransformerPad.Properties.Resources.Save_Image;
            this.sinkSave.Name = "sinkSave";
            this.sinkSave.UseVisualStyleBackColor = true;
            this.sinkSave.Click += new System.EventHandler(this.sinkSave_Click);
            // 
            // sinkTryReorganize
            // 
            resources.ApplyResources(this.sinkTryReorganize, "sinkTryReorganize");
            this.sinkTryReorganize.Name = "sinkTryReorganize";
            this.sinkTryReorganize.UseVisualStyleBackColor = true;
            this.sinkTryReorganize.Click += new System.EventHandler(this.sinkTryReorganize_Click);
            // 
            // sinkBox
            // 
            this.sinkBox.AcceptsTab = true;
            this.sinkBox.ActionMenuText = "";
            this.sinkBox.BackColor = System.Drawing.SystemColors.Window;
            this.sinkBox.BoldMenuText = "";
            this.sinkBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sinkBox.BulletsOnOffMenuText = "";
            this.sinkBox.CleanMenuText = "";
            this.sinkBox.CopyMenuText = "";
            this.sinkBox.CutMenuText = "";
            this.sinkBox.DeleteMenuText = "";
            resources.ApplyResources(this.sinkBox, "sinkBox");
            this.sinkBox.FontMenuText = "";
            this.sinkBox.ForeColor = System.Drawing.Color.FromArgb(40, 51, 102);
            this.sinkBox.FormatMenuText = "";
            this.sinkBox.HighlightMenuText = "";
            this.sinkBox.InsertMenuText = "";
            this.sinkBox.ItalicMenuText = "";
            this.sinkBox.LargerIndentMenuText = "";
            this.sinkBox.LargeSizeMenuText = "";
            this.sinkBox.Name = "sinkBox";
            this.sinkBox.ReadOnly = true;
            this.sinkBox.RegularSizeMenuText = "";
            this.sinkBox.SelectAllMenuText = "";
            this.sinkBox.SizeMenuText = "";
            this.sinkBox.SmallerIndentMenuText = "";
            this.sinkBox.SmallSizeMenuText = "";
            this.sinkBox.StrikeOutMenuText = "";
            this.sinkBox.UnderlineMenuText = "";
            // 
            // tabImageList
            // 
            this.tabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabImageList.ImageStream")));
            this.tabImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.tabImageList.Images.SetKeyName(0, "document_into.png");
            this.tabImageList.Images.SetKeyName(1, "document_out.png");
            this.tabImageList.Images.SetKeyName(2, "document_gear.png");
            // 
            // webBanner
            // 
            resources.ApplyResources(this.webBanner, "webBanner");
            this.webBanner.BackColor = System.Drawing.SystemColors.Control;
            this.webBanner.IntervalSeconds = 60;
            this.webBanner.MaximumSize = new System.Drawing.Size(100, 30);
            this.webBanner.MinimumSize = new System.Drawing.Size(100, 30);
            this.webBanner.Name = "webBanner";
            this.webBanner.TabStop = false;
            this.webBanner.VisibleOnException = false;
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.qToolStripMenuItem});
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Name = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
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
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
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
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.executeToolStripMenuItem,
            this.cleanQueryToolStripMenuItem,
            this.loadExampleToolStripMenuItem,
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // executeToolStripMenuItem
            // 
            this.executeToolStripMenuItem.Name = "executeToolStripMenuItem";
            resources.ApplyResources(this.executeToolStripMenuItem, "executeToolStripMenuItem");
            this.executeToolStripMenuItem.Click += new System.EventHandler(this.executeToolStripMenuItem_Click);
            // 
            // cleanQueryToolStripMenuItem
            // 
            this.cleanQueryToolStripMenuItem.Name = "cleanQueryToolStripMenuItem";
            resources.ApplyResources(this.cleanQueryToolStripMenuItem, "cleanQueryToolStripMenuItem");
            // 
            // loadExampleToolStripMenuItem
            // 
            this.loadExampleToolStripMenuItem.Name = "loadExampleToolStripMenuItem";
            resources.ApplyResources(this.loadExampleToolStripMenuItem, "loadExampleToolStripMenuItem");
            this.loadExampleToolStripMenuItem.Click += new System.EventHandler(this.loadExampleToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.manualToolStripMenuItem,
            this.upgradeLicenceToolStripMenuItem,
            this.sendFeedbackToolStripMenuItem,
            this.visitWebsiteToolStripMenuItem,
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
            // sendFeedbackToolStripMenuItem
            // 
            this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
            resources.ApplyResources(this.sendFeedbackToolStripMenuItem, "sendFeedbackToolStripMenuItem");
            this.sendFeedbackToolStripMenuItem.Click += new System.EventHandler(this.sendFeedbackToolStripMenuItem_Click);
            // 
            // visitWebsiteToolStripMenuItem
            // 
            this.visitWebsiteToolStripMenuItem.Name = "visitWebsiteToolStripMenuItem";
            resources.ApplyResources(this.visitWebsiteToolStripMenuItem, "visitWebsiteToolStripMenuItem");
            this.visitWebsiteToolStripMenuItem.Click += new System.EventHandler(this.visitWebsiteToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // qToolStripMenuItem
            // 
            this.qToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.qToolStripMenuItem.Image = Alrivel.TransformerPad.Properties.Resources.Q16x16;
            this.qToolStripMenuItem.Name = "qToolStripMenuItem";
            resources.ApplyResources(this.qToolStripMenuItem, "qToolStripMenuItem");
            this.qToolStripMenuItem.Click += new System.EventHandler(this.qToolStripMenuItem_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = System.Drawing.Color.FromArgb(213, 230, 251);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusFillerLabel,
            this.mainProgressBar,
            this.messageDropDownButton});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusFillerLabel
            // 
            this.toolStripStatusFillerLabel.BackColor = System.Drawing.Color.FromArgb(40, 51, 102);
            this.toolStripStatusFillerLabel.ForeColor = System.Drawing.Color.FromArgb(40, 51, 102);
            this.toolStripStatusFillerLabel.Name = "toolStripStatusFillerLabel";
            resources.ApplyResources(this.toolStripStatusFillerLabel, "toolStripStatusFillerLabel");
            this.toolStripStatusFillerLabel.Spring = true;
            // 
            // mainProgressBar
            // 
            this.mainProgressBar.BackColor = System.Drawing.Color.FromArgb(40, 51, 102);
            this.mainProgressBar.Name = "mainProgressBar";
            resources.ApplyResources(this.mainProgressBar, "mainProgressBar");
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
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.toolStripSeparator3,
            this.cleanFormatToolStripButton,
            this.toolStripSeparator6,
            this.methodCombo,
            this.executeToolStripButton,
            this.toolStripSeparator1,
            this.helpToolStripButton});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.newToolStripButton, "newToolStripButton");
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.openToolStripButton, "openToolStripButton");
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveToolStripButton, "saveToolStripButton");
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // cleanFormatToolStripButton
            // 
            this.cleanFormatToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.cleanFormatToolStripButton, "cleanFormatToolStripButton");
            this.cleanFormatToolStripButton.Name = "cleanFormatToolStripButton";
            this.cleanFormatToolStripButton.Click += new System.EventHandler(this.cleanFormatToolStripButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // methodCombo
            // 
            this.methodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.methodCombo.Items.AddRange(new object[] {
            resources.GetString("methodCombo.Items"),
            resources.GetString("methodCombo.Items1"),
            resources.GetString("methodCombo.Items2"),
            resources.GetString("methodCombo.Items3"),
            resources.GetString("methodCombo.Items4"),
            resources.GetString("methodCombo.Items5"),
            resources.GetString("methodCombo.Items6")});
            this.methodCombo.Name = "methodCombo";
            resources.ApplyResources(this.methodCombo, "methodCombo");
            this.methodCombo.SelectedIndexChanged += new System.EventHandler(this.methodCombo_SelectedIndexChanged);
            // 
            // executeToolStripButton
            // 
            resources.ApplyResources(this.executeToolStripButton, "executeToolStripButton");
            this.executeToolStripButton.Name = "executeToolStripButton";
            this.executeToolStripButton.Click += new System.EventHandler(this.executeToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.helpToolStripButton, "helpToolStripButton");
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Click += new System.EventHandler(this.helpToolStripButton_Click);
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
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.sinkTabControl.ResumeLayout(false);
            this.sinkPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.webBanner)).EndInit();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Alrivel.Jade.JadeSplitContainer splitContainer1;
        private Alrivel.Jade.JadeSplitContainer splitContainer2;
        private Alrivel.Jade.JadeTabControl sinkTabControl;
        private Alrivel.Jade.JadeTabPage sinkPage;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private Alrivel.Jade.JadeStatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.ToolStripButton executeToolStripButton;
        private Alrivel.Jade.JadeButton sinkSave;
        private Alrivel.Jade.JadeButton sinkNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private Alrivel.Jade.JadeRichTextBox sinkBox;
        private System.Windows.Forms.ToolStripMenuItem executeToolStripMenuItem;
        private System.Windows.Forms.ImageList tabImageList;
        private Alrivel.Jade.JadeButton sinkTryReorganize;
        private System.Windows.Forms.ToolStripComboBox methodCombo;
        private Alrivel.Jade.JadeRichTextBox expressionBox;
        private System.Windows.Forms.ToolStripMenuItem loadExampleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar mainProgressBar;
        private Alrivel.Jade.JadePanel optionPanel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusFillerLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton cleanFormatToolStripButton;
        private System.Windows.Forms.ToolStripMenuItem cleanQueryToolStripMenuItem;
        private Alrivel.Jade.Pebbles.Object.WebBannerPictureBox webBanner;
        private System.Windows.Forms.ToolStripDropDownButton messageDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem newUpdatesAvailableStatusItem;
        private System.Windows.Forms.ToolStripMenuItem expirationMessageStatusItem;
        private System.ComponentModel.BackgroundWorker checkForUpdatesWorker;
        private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendFeedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visitWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradeLicenceToolStripMenuItem;
    }
}
