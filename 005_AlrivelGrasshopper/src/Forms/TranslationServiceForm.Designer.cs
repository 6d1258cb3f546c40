namespace Alrivel.Grasshopper.Forms {
    partial class TranslationServiceForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TranslationServiceForm));
            this.treeImages = new System.Windows.Forms.ImageList(this.components);
            this.navigationPanel = new Alrivel.Jade.Pebbles.Container.NavigationPanelControl();
            this.hiddenCancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImages.ImageStream")));
            this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImages.Images.SetKeyName(0, "google.png");
            this.treeImages.Images.SetKeyName(1, "bing.png");
            this.treeImages.Images.SetKeyName(2, "leo.png");
            // 
            // navigationPanel
            // 
            resources.ApplyResources(this.navigationPanel, "navigationPanel");
            this.navigationPanel.EnableHeader = false;
            this.navigationPanel.Name = "navigationPanel";
            // 
            // hiddenCancelBtn
            // 
            resources.ApplyResources(this.hiddenCancelBtn, "hiddenCancelBtn");
            this.hiddenCancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.hiddenCancelBtn.Name = "hiddenCancelBtn";
            this.hiddenCancelBtn.UseVisualStyleBackColor = true;
            this.hiddenCancelBtn.Click += new System.EventHandler(this.hiddenCancelBtn_Click);
            // 
            // TranslationServiceForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.hiddenCancelBtn;
            this.Controls.Add(this.hiddenCancelBtn);
            this.Controls.Add(this.navigationPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "TranslationServiceForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList treeImages;
        private Alrivel.Jade.Pebbles.Container.NavigationPanelControl navigationPanel;
        private System.Windows.Forms.Button hiddenCancelBtn;
    }
}
