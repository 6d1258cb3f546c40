namespace Alrivel.Jade.Pebbles.Object
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class DataSetViewerControl : UserControl
    {
        private IContainer components;
        private JadeCheckBox autoSizeCheckBox;
        private JadeTextBox filterBox;
        private JadeButton deleteSelectionBtn;
        private JadeButton applySelectionBtn;
        private JadeLabel label2;
        private JadeLabel label1;
        private JadeComboBox dataTableComboBox;
        private JadeDataGridView dataGrid;
        private JadeLabel label3;
        private JadeTextBox sortBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(DataSetViewerControl));
            this.autoSizeCheckBox = new JadeCheckBox();
            this.filterBox = new JadeTextBox();
            this.deleteSelectionBtn = new JadeButton();
            this.applySelectionBtn = new JadeButton();
            this.label2 = new JadeLabel();
            this.label1 = new JadeLabel();
            this.dataTableComboBox = new JadeComboBox();
            this.dataGrid = new JadeDataGridView();
            this.label3 = new JadeLabel();
            this.sortBox = new JadeTextBox();
            ((ISupportInitialize) this.dataGrid).BeginInit();
            base.SuspendLayout();
            this.autoSizeCheckBox.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.autoSizeCheckBox.AutoSize = true;
            this.autoSizeCheckBox.Location = new Point(0x1ab, 5);
            this.autoSizeCheckBox.Name = "autoSizeCheckBox";
            this.autoSizeCheckBox.Size = new Size(0x47, 0x11);
            this.autoSizeCheckBox.TabIndex = 0x15;
            this.autoSizeCheckBox.Text = "Auto Size";
            this.autoSizeCheckBox.CheckedChanged += new EventHandler(this.autoSizeCheckBox_CheckedChanged);
            this.filterBox.Anchor = (AnchorStyles.Right | AnchorStyles.Top) | AnchorStyles.Left;
            this.filterBox.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.filterBox.Location = new Point(70, 30);
            this.filterBox.Name = "filterBox";
            this.filterBox.Size = new Size(0xb2, 20);
            this.filterBox.TabIndex = 20;
            this.deleteSelectionBtn.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.deleteSelectionBtn.Image = ((Image) manager.GetObject("deleteSelectionBtn.Image"));
            this.deleteSelectionBtn.Location = new Point(0x1c4, 0x1c);
            this.deleteSelectionBtn.Margin = new Padding(1);
            this.deleteSelectionBtn.Name = "deleteSelectionBtn";
            this.deleteSelectionBtn.Size = new Size(0x17, 0x17);
            this.deleteSelectionBtn.TabIndex = 0x12;
            this.deleteSelectionBtn.Click += new EventHandler(this.deleteSelectionBtn_Click);
            this.applySelectionBtn.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.applySelectionBtn.Image = ((Image) manager.GetObject("applySelectionBtn.Image"));
            this.applySelectionBtn.Location = new Point(0x1ab, 0x1c);
            this.applySelectionBtn.Margin = new Padding(1);
            this.applySelectionBtn.Name = "applySelectionBtn";
            this.applySelectionBtn.Size = new Size(0x17, 0x17);
            this.applySelectionBtn.TabIndex = 0x13;
            this.applySelectionBtn.Click += new EventHandler(this.applySelectionBtn_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(3, 0x21);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x2b, 13);
            this.label2.TabIndex = 0x11;
            this.label2.Text = "Filtering";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(60, 13);
            this.label1.TabIndex = 0x10;
            this.label1.Text = "Data Table";
            this.dataTableComboBox.Anchor = (AnchorStyles.Right | AnchorStyles.Top) | AnchorStyles.Left;
            this.dataTableComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.dataTableComboBox.FormattingEnabled = true;
            this.dataTableComboBox.Location = new Point(70, 3);
            this.dataTableComboBox.Name = "dataTableComboBox";
            this.dataTableComboBox.Size = new Size(0x15f, 0x15);
            this.dataTableComboBox.TabIndex = 15;
            this.dataTableComboBox.SelectedIndexChanged += new EventHandler(this.dataTableComboBox_SelectedIndexChanged);
            this.dataGrid.Anchor = ((AnchorStyles.Right | AnchorStyles.Top) | AnchorStyles.Left) | AnchorStyles.Bottom;
            this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid.Location = new Point(0, 0x38);
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new Size(0x1f5, 0xef);
            this.dataGrid.TabIndex = 14;
            this.label3.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(0xfe, 0x21);
            this.label3.Name = "label3";
            this.label3.Size = new Size(40, 13);
            this.label3.TabIndex = 0x11;
            this.label3.Text = "Sorting";
            this.sortBox.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.sortBox.Font = new Font("Courier New", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.sortBox.Location = new Point(300, 30);
            this.sortBox.Name = "sortBox";
            this.sortBox.Size = new Size(0x79, 20);
            this.sortBox.TabIndex = 20;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.autoSizeCheckBox);
            base.Controls.Add(this.sortBox);
            base.Controls.Add(this.filterBox);
            base.Controls.Add(this.deleteSelectionBtn);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.applySelectionBtn);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.dataTableComboBox);
            base.Controls.Add(this.dataGrid);
            base.Name = "DataSetViewerControl";
            base.Size = new Size(0x1f5, 0x127);
            base.Load += new EventHandler(this.DataSetViewerControl_Load);
            ((ISupportInitialize) this.dataGrid).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
