namespace Alrivel.Palantir
{
    partial class AboutForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.closeBtn = new Alrivel.Jade.JadeButton();
            this.aboutControl = new Alrivel.Jade.Pebbles.Object.AboutControl();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // aboutControl
            // 
            resources.ApplyResources(this.aboutControl, "aboutControl");
            this.aboutControl.BackColor = System.Drawing.Color.White;
            this.aboutControl.DataObject = null;
            this.aboutControl.Name = "aboutControl";
            this.aboutControl.Picture = global::Alrivel.Palantir.Properties.Resources.plug;
            // 
            // AboutForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.closeBtn;
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.aboutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AboutForm_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private Alrivel.Jade.JadeButton closeBtn;
        private Alrivel.Jade.Pebbles.Object.AboutControl aboutControl;
    }
}
