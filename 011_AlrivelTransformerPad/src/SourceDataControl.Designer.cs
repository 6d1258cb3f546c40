using System.Windows.Forms;
using Alrivel.Jade;
using Alrivel.TransformerPad.Properties;

namespace Alrivel.TransformerPad {
    partial class SourceDataControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceDataControl));
            this.sourceTabControl = new Alrivel.Jade.JadeTabControl();
            this.sourcePage = new Alrivel.Jade.JadeTabPage();
            this.sourceNew = new Alrivel.Jade.JadeButton();
            this.sourceOpen = new Alrivel.Jade.JadeButton();
            this.sourceTryReorganize = new Alrivel.Jade.JadeButton();
            this.sourceSave = new Alrivel.Jade.JadeButton();
            this.sourceBox = new Alrivel.Jade.JadeRichTextBox();
            this.hugeSourcePage = new Alrivel.Jade.JadeTabPage();
            this.hugeFileViewer = new Alrivel.Jade.Pebbles.Object.LargeFileViewerControl();
            this.hugeSourceOpenBtn = new Alrivel.Jade.JadeButton();
            this.tabImageList = new System.Windows.Forms.ImageList(this.components);
            this.sourceTabControl.SuspendLayout();
            this.sourcePage.SuspendLayout();
            this.hugeSourcePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // sourceTabControl
            // 
            resources.ApplyResources(this.sourceTabControl, "sourceTabControl");
            this.sourceTabControl.BackgroundImage = null;
            this.sourceTabControl.Controls.Add(this.sourcePage);
            this.sourceTabControl.Controls.Add(this.hugeSourcePage);
            this.sourceTabControl.ImageList = this.tabImageList;
            this.sourceTabControl.Name = "sourceTabControl";
            this.sourceTabControl.SelectedIndex = 0;
            // 
            // sourcePage
            // 
            this.sourcePage.BackgroundImage = null;
            this.sourcePage.Controls.Add(this.sourceNew);
            this.sourcePage.Controls.Add(this.sourceOpen);
            this.sourcePage.Controls.Add(this.sourceTryReorganize);
            this.sourcePage.Controls.Add(this.sourceSave);
            this.sourcePage.Controls.Add(this.sourceBox);
            resources.ApplyResources(this.sourcePage, "sourcePage");
            this.sourcePage.Name = "sourcePage";
            this.sourcePage.UseVisualStyleBackColor = true;
            // 
            // sourceNew
            // 
            this.sourceNew.BackgroundImage = null;
            resources.ApplyResources(this.sourceNew, "sourceNew");
            this.sourceNew.Image = Resources.New_Image;
            this.sourceNew.Name = "sourceNew";
            this.sourceNew.UseVisualStyleBackColor = true;
            this.sourceNew.Click += new System.EventHandler(this.sourceNew_Click);
            // 
            // sourceOpen
            // 
            this.sourceOpen.BackgroundImage = null;
            resources.ApplyResources(this.sourceOpen, "sourceOpen");
            this.sourceOpen.Image = Resources.Open_Image;
            this.sourceOpen.Name = "sourceOpen";
            this.sourceOpen.UseVisualStyleBackColor = true;
            this.sourceOpen.Click += new System.EventHandler(this.sourceOpen_Click);
            // 
            // sourceTryReorganize
            // 
            this.sourceTryReorganize.BackgroundImage = null;
            resources.ApplyResources(this.sourceTryReorganize, "sourceTryReorganize");
            this.sourceTryReorganize.Name = "sourceTryReorganize";
            this.sourceTryReorganize.UseVisualStyleBackColor = true;
            this.sourceTryReorganize.Click += new System.EventHandler(this.sourceTryReorganize_Click);
            // 
            // sourceSave
            // 
            this.sourceSave.BackgroundImage = null;
            resources.ApplyResources(this.sourceSave, "sourceSave");
            this.sourceSave.Image = Resources.Save_Image;
            this.sourceSave.Name = "sourceSave";
            this.sourceSave.UseVisualStyleBackColor = true;
            this.sourceSave.Click += new System.EventHandler(this.sourceSave_Click);
            // 
            // sourceBox
            // 
            this.sourceBox.AcceptsTab = true;
            this.sourceBox.BackgroundImage = null;
            resources.ApplyResources(this.sourceBox, "sourceBox");
            this.sourceBox.BorderStyle = BorderStyle.None;
            this.sourceBox.Name = "sourceBox";
            // 
            // hugeSourcePage
            // 
            this.hugeSourcePage.BackgroundImage = null;
            this.hugeSourcePage.Controls.Add(this.hugeFileViewer);
            this.hugeSourcePage.Controls.Add(this.hugeSourceOpenBtn);
            resources.ApplyResources(this.hugeSourcePage, "hugeSourcePage");
            this.hugeSourcePage.Name = "hugeSourcePage";
            this.hugeSourcePage.UseVisualStyleBackColor = true;
            // 
            // hugeFileViewer
            // 
            this.hugeFileViewer.BackColor = System.Drawing.Color.White;
            this.hugeFileViewer.BackgroundImage = null;
            resources.ApplyResources(this.hugeFileViewer, "hugeFileViewer");
            this.hugeFileViewer.FontSize = 8F;
            this.hugeFileViewer.Name = "hugeFileViewer";
            this.hugeFileViewer.OnMouseWheelChangeValue = 5;
            // 
            // hugeSourceOpenBtn
            // 
            this.hugeSourceOpenBtn.BackgroundImage = null;
            resources.ApplyResources(this.hugeSourceOpenBtn, "hugeSourceOpenBtn");
            this.hugeSourceOpenBtn.Image = Resources.Open_Image;
            this.hugeSourceOpenBtn.Name = "hugeSourceOpenBtn";
            this.hugeSourceOpenBtn.UseVisualStyleBackColor = true;
            this.hugeSourceOpenBtn.Click += new System.EventHandler(this.hugeSourceOpenBtn_Click);
            // 
            // tabImageList
            // 
            this.tabImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tabImageList.ImageStream")));
            this.tabImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.tabImageList.Images.SetKeyName(0, "document_out.png");
            // 
            // SourceDataControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.sourceTabControl);
            this.Name = "SourceDataControl";
            this.sourceTabControl.ResumeLayout(false);
            this.sourcePage.ResumeLayout(false);
            this.hugeSourcePage.ResumeLayout(false);
            this.ResumeLayout(false);
        }
#endregion

        private JadeTabControl sourceTabControl;
        private JadeTabPage sourcePage;
        private JadeRichTextBox sourceBox;
        private JadeButton sourceNew;
        private JadeButton sourceOpen;
        private JadeButton sourceTryReorganize;
        private JadeButton sourceSave;
        private JadeTabPage hugeSourcePage;
        private Alrivel.Jade.Pebbles.Object.LargeFileViewerControl hugeFileViewer;
        private JadeButton hugeSourceOpenBtn;
        private ImageList tabImageList;
    }
}
