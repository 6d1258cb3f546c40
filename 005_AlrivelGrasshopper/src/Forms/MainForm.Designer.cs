namespace Alrivel.Grasshopper.Forms
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainSplitContainer = new Alrivel.Jade.JadeSplitContainer();
            this.viewTabControl = new Alrivel.Jade.JadeTabControl();
            this.resourceViewPage = new Alrivel.Jade.JadeTabPage();
            this.resourceViewTree = new Alrivel.Jade.JadeTreeView();
            this.mainImageList = new System.Windows.Forms.ImageList(this.components);
            this.contentTabControl = new Alrivel.Jade.JadeTabControl();
            this.stringPage = new Alrivel.Jade.JadeTabPage();
            this.stringsSplitContainer = new Alrivel.Jade.JadeSplitContainer();
            this.stringsDataGrid = new Alrivel.Jade.JadeDataGridView();
            this.editValueSplitContainer = new Alrivel.Jade.JadeSplitContainer();
            this.translateButton = new Alrivel.Jade.JadeButton();
            this.stringsItemBox = new Alrivel.Jade.JadeTextBox();
            this.infoLabel = new Alrivel.Jade.JadeLabel();
            this.infoBox = new Alrivel.Jade.JadeTextBox();
            this.infoPicture = new Alrivel.Jade.JadePictureBox();
            this.imagePage = new Alrivel.Jade.JadeTabPage();
            this.imagesSplitContainer = new Alrivel.Jade.JadeSplitContainer();
            this.imagesListView = new Alrivel.Jade.JadeListView();
            this.imagesList = new System.Windows.Forms.ImageList(this.components);
            this.imageViewBox = new Alrivel.Jade.JadePictureBox();
            this.formPage = new Alrivel.Jade.JadeTabPage();
            this.formDataGrid = new Alrivel.Jade.JadeDataGridView();
            this.otherPage = new Alrivel.Jade.JadeTabPage();
            this.othersDataGrid = new Alrivel.Jade.JadeDataGridView();
            this.problemPage = new Alrivel.Jade.JadeTabPage();
            this.problemDataGrid = new Alrivel.Jade.JadeDataGridView();
            this.controlPreviewPage = new Alrivel.Jade.JadeTabPage();
            this.fillPreviewControlCheck = new Alrivel.Jade.JadeCheckBox();
            this.controlPreviewContent = new System.Windows.Forms.Panel();
            this.navigationContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.createNewLanguageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainStatusStrip = new Alrivel.Jade.JadeStatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fromXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeLicenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.visitWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchStripBox = new System.Windows.Forms.ToolStripTextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.messageDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.newUpdatesAvailableStatusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.expirationMessageStatusItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesWorker = new System.ComponentModel.BackgroundWorker();
            this.webBanner = new Alrivel.Jade.Pebbles.Object.WebBannerPictureBox();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.viewTabControl.SuspendLayout();
            this.resourceViewPage.SuspendLayout();
            this.contentTabControl.SuspendLayout();
            this.stringPage.SuspendLayout();
            this.stringsSplitContainer.Panel1.SuspendLayout();
            this.stringsSplitContainer.Panel2.SuspendLayout();
            this.stringsSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stringsDataGrid)).BeginInit();
            this.editValueSplitContainer.Panel1.SuspendLayout();
            this.editValueSplitContainer.Panel2.SuspendLayout();
            this.editValueSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoPicture)).BeginInit();
            this.imagePage.SuspendLayout();
            this.imagesSplitContainer.Panel1.SuspendLayout();
            this.imagesSplitContainer.Panel2.SuspendLayout();
            this.imagesSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageViewBox)).BeginInit();
            this.formPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formDataGrid)).BeginInit();
            this.otherPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.othersDataGrid)).BeginInit();
            this.problemPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.problemDataGrid)).BeginInit();
            this.controlPreviewPage.SuspendLayout();
            this.navigationContextMenu.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.webBanner)).BeginInit();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
            this.mainSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.viewTabControl);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.contentTabControl);
            // 
            // viewTabControl
            // 
            resources.ApplyResources(this.viewTabControl, "viewTabControl");
            this.viewTabControl.Controls.Add(this.resourceViewPage);
            this.viewTabControl.Name = "viewTabControl";
            this.viewTabControl.SelectedIndex = 0;
            // 
            // resourceViewPage
            // 
            this.resourceViewPage.Controls.Add(this.webBanner);
            this.resourceViewPage.Controls.Add(this.resourceViewTree);
            resources.ApplyResources(this.resourceViewPage, "resourceViewPage");
            this.resourceViewPage.Name = "resourceViewPage";
            this.resourceViewPage.UseVisualStyleBackColor = true;
            // 
            // resourceViewTree
            // 
            this.resourceViewTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.resourceViewTree, "resourceViewTree");
            this.resourceViewTree.HideSelection = false;
            this.resourceViewTree.ImageList = this.mainImageList;
            this.resourceViewTree.Name = "resourceViewTree";
            this.resourceViewTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.resourceViewTree_AfterSelect);
            this.resourceViewTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.resourceViewTree_NodeMouseClick);
            this.resourceViewTree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.resourceViewTree_BeforeSelect);
            // 
            // mainImageList
            // 
            this.mainImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mainImageList.ImageStream")));
            this.mainImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mainImageList.Images.SetKeyName(0, "document_plain.png");
            this.mainImageList.Images.SetKeyName(1, "document_plain_blue.png");
            this.mainImageList.Images.SetKeyName(2, "text.png");
            this.mainImageList.Images.SetKeyName(3, "photo_landscape2.png");
            this.mainImageList.Images.SetKeyName(4, "form_blue.png");
            this.mainImageList.Images.SetKeyName(5, "unknown.png");
            this.mainImageList.Images.SetKeyName(6, "sign_warning_harmful.png");
            this.mainImageList.Images.SetKeyName(7, "folder2_blue.png");
            this.mainImageList.Images.SetKeyName(8, "cabinet.png");
            this.mainImageList.Images.SetKeyName(9, "window_dialog.png");
            // 
            // contentTabControl
            // 
            this.contentTabControl.Controls.Add(this.stringPage);
            this.contentTabControl.Controls.Add(this.imagePage);
            this.contentTabControl.Controls.Add(this.formPage);
            this.contentTabControl.Controls.Add(this.otherPage);
            this.contentTabControl.Controls.Add(this.problemPage);
            this.contentTabControl.Controls.Add(this.controlPreviewPage);
            resources.ApplyResources(this.contentTabControl, "contentTabControl");
            this.contentTabControl.ImageList = this.mainImageList;
            this.contentTabControl.Name = "contentTabControl";
            this.contentTabControl.SelectedIndex = 0;
            this.contentTabControl.SelectedIndexChanged += new System.EventHandler(this.contentTabControl_SelectedIndexChanged);
            // 
            // stringPage
            // 
            this.stringPage.Controls.Add(this.stringsSplitContainer);
            resources.ApplyResources(this.stringPage, "stringPage");
            this.stringPage.Name = "stringPage";
            this.stringPage.UseVisualStyleBackColor = true;
            // 
            // stringsSplitContainer
            // 
            resources.ApplyResources(this.stringsSplitContainer, "stringsSplitContainer");
            this.stringsSplitContainer.Name = "stringsSplitContainer";
            // 
            // stringsSplitContainer.Panel1
            // 
            this.stringsSplitContainer.Panel1.Controls.Add(this.stringsDataGrid);
            // 
            // stringsSplitContainer.Panel2
            // 
            this.stringsSplitContainer.Panel2.Controls.Add(this.editValueSplitContainer);
            // 
            // stringsDataGrid
            // 
            resources.ApplyResources(this.stringsDataGrid, "stringsDataGrid");
            this.stringsDataGrid.Name = "stringsDataGrid";
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.stringsDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.stringsDataGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.stringsDataGrid_CellFormatting);
            this.stringsDataGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.stringsDataGrid_CellEnter);
            // 
            // editValueSplitContainer
            // 
            resources.ApplyResources(this.editValueSplitContainer, "editValueSplitContainer");
            this.editValueSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.editValueSplitContainer.Name = "editValueSplitContainer";
            // 
            // editValueSplitContainer.Panel1
            // 
            this.editValueSplitContainer.Panel1.Controls.Add(this.translateButton);
            this.editValueSplitContainer.Panel1.Controls.Add(this.stringsItemBox);
            // 
            // editValueSplitContainer.Panel2
            // 
            this.editValueSplitContainer.Panel2.BackColor = System.Drawing.SystemColors.Info;
            this.editValueSplitContainer.Panel2.Controls.Add(this.infoLabel);
            this.editValueSplitContainer.Panel2.Controls.Add(this.infoBox);
            this.editValueSplitContainer.Panel2.Controls.Add(this.infoPicture);
            // 
            // translateButton
            // 
            resources.ApplyResources(this.translateButton, "translateButton");
            this.translateButton.Image = global::Alrivel.Grasshopper.Properties.Resources.dictionary_16;
            this.translateButton.Name = "translateButton";
            this.translateButton.UseVisualStyleBackColor = true;
            this.translateButton.Click += new System.EventHandler(this.translateButton_Click);
            // 
            // stringsItemBox
            // 
            this.stringsItemBox.AcceptsReturn = true;
            this.stringsItemBox.AcceptsTab = true;
            this.stringsItemBox.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.stringsItemBox, "stringsItemBox");
            this.stringsItemBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.stringsItemBox.Name = "stringsItemBox";
            this.stringsItemBox.TextChanged += new System.EventHandler(this.stringsItemBox_TextChanged);
            // 
            // infoLabel
            // 
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.Name = "infoLabel";
            // 
            // infoBox
            // 
            this.infoBox.AcceptsReturn = true;
            this.infoBox.AcceptsTab = true;
            resources.ApplyResources(this.infoBox, "infoBox");
            this.infoBox.BackColor = System.Drawing.SystemColors.Info;
            this.infoBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.infoBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.infoBox.Name = "infoBox";
            this.infoBox.ReadOnly = true;
            this.infoBox.TextChanged += new System.EventHandler(this.stringsItemBox_TextChanged);
            // 
            // infoPicture
            // 
            this.infoPicture.Image = global::Alrivel.Grasshopper.Properties.Resources.note_16;
            resources.ApplyResources(this.infoPicture, "infoPicture");
            this.infoPicture.Name = "infoPicture";
            this.infoPicture.TabStop = false;
            // 
            // imagePage
            // 
            this.imagePage.Controls.Add(this.imagesSplitContainer);
            resources.ApplyResources(this.imagePage, "imagePage");
            this.imagePage.Name = "imagePage";
            this.imagePage.UseVisualStyleBackColor = true;
            // 
            // imagesSplitContainer
            // 
            resources.ApplyResources(this.imagesSplitContainer, "imagesSplitContainer");
            this.imagesSplitContainer.Name = "imagesSplitContainer";
            // 
            // imagesSplitContainer.Panel1
            // 
            this.imagesSplitContainer.Panel1.Controls.Add(this.imagesListView);
            // 
            // imagesSplitContainer.Panel2
            // 
            this.imagesSplitContainer.Panel2.Controls.Add(this.imageViewBox);
            // 
            // imagesListView
            // 
            resources.ApplyResources(this.imagesListView, "imagesListView");
            this.imagesListView.FixHeaderImageSize = new System.Drawing.Size(16, 16);
            this.imagesListView.Name = "imagesListView";
            this.imagesListView.OwnerDraw = true;
            this.imagesListView.ShowGroups = false;
            this.imagesListView.SmallImageList = this.imagesList;
            this.imagesListView.UseCompatibleStateImageBehavior = false;
            this.imagesListView.View = System.Windows.Forms.View.List;
            this.imagesListView.SelectedIndexChanged += new System.EventHandler(this.imagesListView_SelectedIndexChanged);
            // 
            // imagesList
            // 
            this.imagesList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imagesList, "imagesList");
            this.imagesList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageViewBox
            // 
            resources.ApplyResources(this.imageViewBox, "imageViewBox");
            this.imageViewBox.Name = "imageViewBox";
            this.imageViewBox.TabStop = false;
            // 
            // formPage
            // 
            this.formPage.Controls.Add(this.formDataGrid);
            resources.ApplyResources(this.formPage, "formPage");
            this.formPage.Name = "formPage";
            this.formPage.UseVisualStyleBackColor = true;
            // 
            // formDataGrid
            // 
            resources.ApplyResources(this.formDataGrid, "formDataGrid");
            this.formDataGrid.Name = "formDataGrid";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.formDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle2;
            // 
            // otherPage
            // 
            this.otherPage.Controls.Add(this.othersDataGrid);
            resources.ApplyResources(this.otherPage, "otherPage");
            this.otherPage.Name = "otherPage";
            this.otherPage.UseVisualStyleBackColor = true;
            // 
            // othersDataGrid
            // 
            resources.ApplyResources(this.othersDataGrid, "othersDataGrid");
            this.othersDataGrid.Name = "othersDataGrid";
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.othersDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle3;
            // 
            // problemPage
            // 
            this.problemPage.Controls.Add(this.problemDataGrid);
            resources.ApplyResources(this.problemPage, "problemPage");
            this.problemPage.Name = "problemPage";
            this.problemPage.UseVisualStyleBackColor = true;
            // 
            // problemDataGrid
            // 
            resources.ApplyResources(this.problemDataGrid, "problemDataGrid");
            this.problemDataGrid.Name = "problemDataGrid";
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.problemDataGrid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            // 
            // controlPreviewPage
            // 
            this.controlPreviewPage.Controls.Add(this.fillPreviewControlCheck);
            this.controlPreviewPage.Controls.Add(this.controlPreviewContent);
            resources.ApplyResources(this.controlPreviewPage, "controlPreviewPage");
            this.controlPreviewPage.Name = "controlPreviewPage";
            // 
            // fillPreviewControlCheck
            // 
            resources.ApplyResources(this.fillPreviewControlCheck, "fillPreviewControlCheck");
            this.fillPreviewControlCheck.Name = "fillPreviewControlCheck";
            this.fillPreviewControlCheck.UseVisualStyleBackColor = true;
            this.fillPreviewControlCheck.CheckedChanged += new System.EventHandler(this.fillPreviewControlCheck_CheckedChanged);
            // 
            // controlPreviewContent
            // 
            resources.ApplyResources(this.controlPreviewContent, "controlPreviewContent");
            this.controlPreviewContent.Name = "controlPreviewContent";
            // 
            // navigationContextMenu
            // 
            this.navigationContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createNewLanguageToolStripMenuItem});
            this.navigationContextMenu.Name = "navigationContextMenu";
            resources.ApplyResources(this.navigationContextMenu, "navigationContextMenu");
            // 
            // createNewLanguageToolStripMenuItem
            // 
            this.createNewLanguageToolStripMenuItem.Name = "createNewLanguageToolStripMenuItem";
            resources.ApplyResources(this.createNewLanguageToolStripMenuItem, "createNewLanguageToolStripMenuItem");
            this.createNewLanguageToolStripMenuItem.Click += new System.EventHandler(this.createNewLanguageToolStripMenuItem_Click);
            // 
            // mainStatusStrip
            // 
            this.mainStatusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(230)))), ((int)(((byte)(251)))));
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.progressBar,
            this.messageDropDownButton});
            resources.ApplyResources(this.mainStatusStrip, "mainStatusStrip");
            this.mainStatusStrip.Name = "mainStatusStrip";
            // 
            // statusLabel
            // 
            this.statusLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(51)))), ((int)(((byte)(102)))));
            this.statusLabel.Name = "statusLabel";
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Spring = true;
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            resources.ApplyResources(this.progressBar, "progressBar");
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.searchStripBox});
            resources.ApplyResources(this.mainMenuStrip, "mainMenuStrip");
            this.mainMenuStrip.Name = "mainMenuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.addToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsProjectToolStripMenuItem,
            this.toolStripSeparator,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator1,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            resources.ApplyResources(this.addToolStripMenuItem, "addToolStripMenuItem");
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsProjectToolStripMenuItem
            // 
            this.saveAsProjectToolStripMenuItem.Name = "saveAsProjectToolStripMenuItem";
            resources.ApplyResources(this.saveAsProjectToolStripMenuItem, "saveAsProjectToolStripMenuItem");
            this.saveAsProjectToolStripMenuItem.Click += new System.EventHandler(this.saveAsProjectToolStripMenuItem_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromCSVToolStripMenuItem,
            this.fromExcelToolStripMenuItem,
            this.fromXMLToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            resources.ApplyResources(this.importToolStripMenuItem, "importToolStripMenuItem");
            // 
            // fromCSVToolStripMenuItem
            // 
            this.fromCSVToolStripMenuItem.Name = "fromCSVToolStripMenuItem";
            resources.ApplyResources(this.fromCSVToolStripMenuItem, "fromCSVToolStripMenuItem");
            this.fromCSVToolStripMenuItem.Click += new System.EventHandler(this.fromCSVToolStripMenuItem_Click);
            // 
            // fromExcelToolStripMenuItem
            // 
            this.fromExcelToolStripMenuItem.Name = "fromExcelToolStripMenuItem";
            resources.ApplyResources(this.fromExcelToolStripMenuItem, "fromExcelToolStripMenuItem");
            // 
            // fromXMLToolStripMenuItem
            // 
            this.fromXMLToolStripMenuItem.Name = "fromXMLToolStripMenuItem";
            resources.ApplyResources(this.fromXMLToolStripMenuItem, "fromXMLToolStripMenuItem");
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toCSVToolStripMenuItem,
            this.toExcelToolStripMenuItem,
            this.toXMLToolStripMenuItem});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
            // 
            // toCSVToolStripMenuItem
            // 
            this.toCSVToolStripMenuItem.Name = "toCSVToolStripMenuItem";
            resources.ApplyResources(this.toCSVToolStripMenuItem, "toCSVToolStripMenuItem");
            this.toCSVToolStripMenuItem.Click += new System.EventHandler(this.toCSVToolStripMenuItem_Click);
            // 
            // toExcelToolStripMenuItem
            // 
            this.toExcelToolStripMenuItem.Name = "toExcelToolStripMenuItem";
            resources.ApplyResources(this.toExcelToolStripMenuItem, "toExcelToolStripMenuItem");
            // 
            // toXMLToolStripMenuItem
            // 
            this.toXMLToolStripMenuItem.Name = "toXMLToolStripMenuItem";
            resources.ApplyResources(this.toXMLToolStripMenuItem, "toXMLToolStripMenuItem");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // printToolStripMenuItem
            // 
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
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
            this.optionsToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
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
            // searchStripBox
            // 
            this.searchStripBox.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.searchStripBox.ForeColor = System.Drawing.Color.DimGray;
            this.searchStripBox.Name = "searchStripBox";
            resources.ApplyResources(this.searchStripBox, "searchStripBox");
            this.searchStripBox.Leave += new System.EventHandler(this.searchStripBox_Leave);
            this.searchStripBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchStripBox_KeyDown);
            this.searchStripBox.Enter += new System.EventHandler(this.searchStripBox_Enter);
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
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
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.mainMenuStrip);
            this.Controls.Add(this.mainSplitContainer);
            this.MainMenuStrip = this.mainMenuStrip;
            this.Name = "MainForm";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.ResumeLayout(false);
            this.viewTabControl.ResumeLayout(false);
            this.resourceViewPage.ResumeLayout(false);
            this.contentTabControl.ResumeLayout(false);
            this.stringPage.ResumeLayout(false);
            this.stringsSplitContainer.Panel1.ResumeLayout(false);
            this.stringsSplitContainer.Panel2.ResumeLayout(false);
            this.stringsSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stringsDataGrid)).EndInit();
            this.editValueSplitContainer.Panel1.ResumeLayout(false);
            this.editValueSplitContainer.Panel1.PerformLayout();
            this.editValueSplitContainer.Panel2.ResumeLayout(false);
            this.editValueSplitContainer.Panel2.PerformLayout();
            this.editValueSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoPicture)).EndInit();
            this.imagePage.ResumeLayout(false);
            this.imagesSplitContainer.Panel1.ResumeLayout(false);
            this.imagesSplitContainer.Panel2.ResumeLayout(false);
            this.imagesSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageViewBox)).EndInit();
            this.formPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formDataGrid)).EndInit();
            this.otherPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.othersDataGrid)).EndInit();
            this.problemPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.problemDataGrid)).EndInit();
            this.controlPreviewPage.ResumeLayout(false);
            this.controlPreviewPage.PerformLayout();
            this.navigationContextMenu.ResumeLayout(false);
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.webBanner)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Alrivel.Jade.JadeSplitContainer mainSplitContainer;
        private Alrivel.Jade.JadeTreeView resourceViewTree;
        private Alrivel.Jade.JadeTabControl contentTabControl;
        private Alrivel.Jade.JadeTabPage stringPage;
        private Alrivel.Jade.JadeStatusStrip mainStatusStrip;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private Alrivel.Jade.JadeDataGridView stringsDataGrid;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private Alrivel.Jade.JadeTabPage imagePage;
        private Alrivel.Jade.JadeTabPage otherPage;
        private Alrivel.Jade.JadeListView imagesListView;
        private Alrivel.Jade.JadeSplitContainer stringsSplitContainer;
        private Alrivel.Jade.JadeTextBox stringsItemBox;
        private Alrivel.Jade.JadeDataGridView othersDataGrid;
        private Alrivel.Jade.JadeSplitContainer imagesSplitContainer;
        private Alrivel.Jade.JadeTabPage formPage;
        private Alrivel.Jade.JadeTabPage problemPage;
        private Alrivel.Jade.JadeDataGridView formDataGrid;
        private Alrivel.Jade.JadeDataGridView problemDataGrid;
        private Alrivel.Jade.JadePictureBox imageViewBox;
        private System.Windows.Forms.ImageList mainImageList;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fromXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toXMLToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip navigationContextMenu;
        private System.Windows.Forms.ToolStripMenuItem createNewLanguageToolStripMenuItem;
        private Alrivel.Jade.JadeTextBox infoBox;
        private Alrivel.Jade.JadePictureBox infoPicture;
        private Alrivel.Jade.JadeLabel infoLabel;
        private Alrivel.Jade.JadeSplitContainer editValueSplitContainer;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private Alrivel.Jade.JadeButton translateButton;
        private System.Windows.Forms.ToolStripMenuItem saveAsProjectToolStripMenuItem;
        private System.Windows.Forms.ImageList imagesList;
        private System.Windows.Forms.ToolStripTextBox searchStripBox;
        private Alrivel.Jade.JadeTabPage controlPreviewPage;
        private System.Windows.Forms.Panel controlPreviewContent;
        private Alrivel.Jade.JadeTabControl viewTabControl;
        private Alrivel.Jade.JadeTabPage resourceViewPage;
        private Alrivel.Jade.JadeCheckBox fillPreviewControlCheck;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendFeedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem manualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem visitWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradeLicenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton messageDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem newUpdatesAvailableStatusItem;
        private System.Windows.Forms.ToolStripMenuItem expirationMessageStatusItem;
        private System.ComponentModel.BackgroundWorker checkForUpdatesWorker;
        private Alrivel.Jade.Pebbles.Object.WebBannerPictureBox webBanner;
    }
}
