using Alrivel.Mailino.Properties;

namespace Alrivel.Mailino {
    partial class AboutForm {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.closeBtn = new Alrivel.Jade.JadeButton();
            this.aboutControl = new Alrivel.Jade.Pebbles.Object.AboutControl();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // aboutControl
            // 
            this.aboutControl.BackColor = System.Drawing.Color.White;
            this.aboutControl.DataObject = null;
            resources.ApplyResources(this.aboutControl, "aboutControl");
            this.aboutControl.MinimumSize = new System.Drawing.Size(250, 170);
            this.aboutControl.Name = "aboutControl";
            this.aboutControl.Picture = global::Alrivel.Mailino.Properties.Resources.AlrivelAboutLogo;
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.aboutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);

        }

        #endregion
        private Alrivel.Jade.JadeButton closeBtn;
        private Alrivel.Jade.Pebbles.Object.AboutControl aboutControl;


    }
}
