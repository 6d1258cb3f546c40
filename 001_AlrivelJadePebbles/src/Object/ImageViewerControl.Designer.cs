using System;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Object
{
    partial class ImageViewerControl
    {
        private System.ComponentModel.IContainer components = null;
        private PictureBox pictureBox;
        private ToolStripMenuItem multipageScrollLeftMenuItem;
        private ToolStripMenuItem multipageScrollRightMenuItem;
        private MenuStrip mainMenuStrip;
        private ToolStripComboBox sizeModeMenuComboBox;
        private ToolStripComboBox zoomMenuComboBox;
        private ToolStripMenuItem zoomMenuLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.multipageScrollLeftMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multipageScrollRightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.sizeModeMenuComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.zoomMenuComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.zoomMenuLabel = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.mainMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Location = new System.Drawing.Point(0, 27);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(487, 419);
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // multipageScrollLeftMenuItem
            // 
            this.multipageScrollLeftMenuItem.Image = Alrivel.Jade.Pebbles.Properties.Resources.arrow_left_blue_16;
            this.multipageScrollLeftMenuItem.Name = "multipageScrollLeftMenuItem";
            this.multipageScrollLeftMenuItem.Size = new System.Drawing.Size(28, 23);
            // 
            // multipageScrollRightMenuItem
            // 
            this.multipageScrollRightMenuItem.Image = Alrivel.Jade.Pebbles.Properties.Resources.arrow_right_blue_16;
            this.multipageScrollRightMenuItem.Name = "multipageScrollRightMenuItem";
            this.multipageScrollRightMenuItem.Size = new System.Drawing.Size(28, 23);
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sizeModeMenuComboBox,
            this.zoomMenuLabel,
            this.zoomMenuComboBox,
            this.multipageScrollLeftMenuItem,
            this.multipageScrollRightMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(487, 27);
            this.mainMenuStrip.TabIndex = 2;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // sizeModeMenuComboBox
            // 
            this.sizeModeMenuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sizeModeMenuComboBox.Name = "sizeModeMenuComboBox";
            this.sizeModeMenuComboBox.Size = new System.Drawing.Size(121, 23);
            // 
            // zoomMenuComboBox
            // 
            this.zoomMenuComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoomMenuComboBox.Name = "zoomMenuComboBox";
            this.zoomMenuComboBox.Size = new System.Drawing.Size(75, 23);
            // 
            // zoomMenuLabel
            // 
            this.zoomMenuLabel.Name = "zoomMenuLabel";
            this.zoomMenuLabel.Size = new System.Drawing.Size(51, 23);
            this.zoomMenuLabel.Text = "Zoom";
            // 
            // ImageViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.mainMenuStrip);
            this.Name = "ImageViewerControl";
            this.Size = new System.Drawing.Size(487, 446);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
