namespace Alrivel.TransformerPad {
    partial class FeedbackForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedbackForm));
            this.feedbackSender = new Alrivel.Jade.Pebbles.Object.FeedbackSender();
            this.sendButton = new Alrivel.Jade.JadeButton();
            this.SuspendLayout();
            // 
            // feedbackSender
            // 
            resources.ApplyResources(this.feedbackSender, "feedbackSender");
            this.feedbackSender.Data = null;
            this.feedbackSender.Image = global::Alrivel.TransformerPad.Properties.Resources.thought48;
            this.feedbackSender.Name = "feedbackSender";
            // 
            // sendButton
            // 
            resources.ApplyResources(this.sendButton, "sendButton");
            this.sendButton.Name = "sendButton";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
            // 
            // FeedbackForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sendButton);
            this.Controls.Add(this.feedbackSender);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeedbackForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

        }

        #endregion

        private Alrivel.Jade.Pebbles.Object.FeedbackSender feedbackSender;
        private Alrivel.Jade.JadeButton sendButton;
    }
}
