namespace Alrivel.Palantir
{
    partial class ExceptionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionForm));
            this.inspector = new Alrivel.Jade.Pebbles.Object.ExceptionInspector();
            this.closeBtn = new Alrivel.Jade.JadeButton();
            this.sendCheck = new Alrivel.Jade.JadeCheckBox();
            this.SuspendLayout();
            // 
            // inspector
            // 
            resources.ApplyResources(this.inspector, "inspector");
            this.inspector.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(186)))), ((int)(((byte)(234)))));
            this.inspector.Exception = null;
            this.inspector.Name = "inspector";
            // 
            // closeBtn
            // 
            resources.ApplyResources(this.closeBtn, "closeBtn");
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // sendCheck
            // 
            resources.ApplyResources(this.sendCheck, "sendCheck");
            this.sendCheck.Checked = true;
            this.sendCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.sendCheck.Name = "sendCheck";
            this.sendCheck.UseVisualStyleBackColor = true;
            // 
            // ExceptionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sendCheck);
            this.Controls.Add(this.closeBtn);
            this.Controls.Add(this.inspector);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExceptionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExceptionForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Alrivel.Jade.Pebbles.Object.ExceptionInspector inspector;
        private Alrivel.Jade.JadeButton closeBtn;
        private Alrivel.Jade.JadeCheckBox sendCheck;
    }
}
