namespace Alrivel.Jade
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Rich text box with a built-in context menu: an Action group (cut, copy, insert, delete,
    /// select all), a Format group (bold, italic, underline, strike-out, font, highlight, bullets,
    /// indents, sizes, clean) acting on the selection. Each caption can be set through its
    /// XMenuText property; an empty caption shows the built-in English one. Editing items are off
    /// while the box is read-only, and cut, copy and delete need a selection.
    /// </summary>
    public class JadeRichTextBox : RichTextBox, IBindingPropertyChanged
    {
        private const int IndentStep = 20;

        private readonly ContextMenuStrip _menu = new ContextMenuStrip();
        private readonly ToolStripMenuItem _actionItem, _cutItem, _copyItem, _insertItem, _deleteItem, _selectAllItem;
        private readonly ToolStripMenuItem _formatItem, _boldItem, _italicItem, _underlineItem, _strikeOutItem, _fontItem, _highlightItem;
        private readonly ToolStripMenuItem _bulletsItem, _largerIndentItem, _smallerIndentItem, _cleanItem;
        private readonly ToolStripMenuItem _sizeItem, _smallSizeItem, _regularSizeItem, _largeSizeItem;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeRichTextBox()
        {
            Renderer = new JadeRichTextBoxRenderer();
            ResetColors();

            _cutItem = CreateItem("Cut", (s, e) => Cut());
            _copyItem = CreateItem("Copy", (s, e) => Copy());
            _insertItem = CreateItem("Insert", (s, e) => Paste());
            _deleteItem = CreateItem("Delete", (s, e) => SelectedText = string.Empty);
            _selectAllItem = CreateItem("Select all", (s, e) => SelectAll());
            _actionItem = CreateItem("Action", null);
            _actionItem.DropDownItems.AddRange(new ToolStripItem[] { _cutItem, _copyItem, _insertItem, _deleteItem, new ToolStripSeparator(), _selectAllItem });

            _boldItem = CreateItem("Bold", (s, e) => ToggleSelectionStyle(FontStyle.Bold));
            _italicItem = CreateItem("Italic", (s, e) => ToggleSelectionStyle(FontStyle.Italic));
            _underlineItem = CreateItem("Underline", (s, e) => ToggleSelectionStyle(FontStyle.Underline));
            _strikeOutItem = CreateItem("Strike out", (s, e) => ToggleSelectionStyle(FontStyle.Strikeout));
            _fontItem = CreateItem("Font...", (s, e) => ChooseSelectionFont());
            _highlightItem = CreateItem("Highlight", (s, e) => SelectionBackColor = SelectionBackColor == Color.Yellow ? BackColor : Color.Yellow);
            _bulletsItem = CreateItem("Bullets on/off", (s, e) => SelectionBullet = !SelectionBullet);
            _largerIndentItem = CreateItem("Larger indent", (s, e) => SelectionIndent += IndentStep);
            _smallerIndentItem = CreateItem("Smaller indent", (s, e) => SelectionIndent = Math.Max(0, SelectionIndent - IndentStep));
            _smallSizeItem = CreateItem("Small", (s, e) => SetSelectionSize(Font.Size * 0.8F));
            _regularSizeItem = CreateItem("Regular", (s, e) => SetSelectionSize(Font.Size));
            _largeSizeItem = CreateItem("Large", (s, e) => SetSelectionSize(Font.Size * 1.5F));
            _sizeItem = CreateItem("Size", null);
            _sizeItem.DropDownItems.AddRange(new ToolStripItem[] { _smallSizeItem, _regularSizeItem, _largeSizeItem });
            _cleanItem = CreateItem("Clean", (s, e) => CleanSelection());
            _formatItem = CreateItem("Format", null);
            _formatItem.DropDownItems.AddRange(new ToolStripItem[]
            {
                _boldItem, _italicItem, _underlineItem, _strikeOutItem, new ToolStripSeparator(),
                _fontItem, _sizeItem, _highlightItem, new ToolStripSeparator(),
                _bulletsItem, _largerIndentItem, _smallerIndentItem, new ToolStripSeparator(), _cleanItem
            });

            _menu.Items.AddRange(new ToolStripItem[] { _actionItem, _formatItem });
            _menu.Opening += Menu_Opening;
            ContextMenuStrip = _menu;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Localizable(false)]
        [Category("Jade")]
        public JadeRichTextBoxRenderer Renderer { get; set; }

        #region Menu captions

        [Category("Jade"), Localizable(true)]
        public string ActionMenuText { get { return GetCaption(_actionItem); } set { SetCaption(_actionItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string CutMenuText { get { return GetCaption(_cutItem); } set { SetCaption(_cutItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string CopyMenuText { get { return GetCaption(_copyItem); } set { SetCaption(_copyItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string InsertMenuText { get { return GetCaption(_insertItem); } set { SetCaption(_insertItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string DeleteMenuText { get { return GetCaption(_deleteItem); } set { SetCaption(_deleteItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string SelectAllMenuText { get { return GetCaption(_selectAllItem); } set { SetCaption(_selectAllItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string FormatMenuText { get { return GetCaption(_formatItem); } set { SetCaption(_formatItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string BoldMenuText { get { return GetCaption(_boldItem); } set { SetCaption(_boldItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string ItalicMenuText { get { return GetCaption(_italicItem); } set { SetCaption(_italicItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string UnderlineMenuText { get { return GetCaption(_underlineItem); } set { SetCaption(_underlineItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string StrikeOutMenuText { get { return GetCaption(_strikeOutItem); } set { SetCaption(_strikeOutItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string FontMenuText { get { return GetCaption(_fontItem); } set { SetCaption(_fontItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string HighlightMenuText { get { return GetCaption(_highlightItem); } set { SetCaption(_highlightItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string BulletsOnOffMenuText { get { return GetCaption(_bulletsItem); } set { SetCaption(_bulletsItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string LargerIndentMenuText { get { return GetCaption(_largerIndentItem); } set { SetCaption(_largerIndentItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string SmallerIndentMenuText { get { return GetCaption(_smallerIndentItem); } set { SetCaption(_smallerIndentItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string SizeMenuText { get { return GetCaption(_sizeItem); } set { SetCaption(_sizeItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string SmallSizeMenuText { get { return GetCaption(_smallSizeItem); } set { SetCaption(_smallSizeItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string RegularSizeMenuText { get { return GetCaption(_regularSizeItem); } set { SetCaption(_regularSizeItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string LargeSizeMenuText { get { return GetCaption(_largeSizeItem); } set { SetCaption(_largeSizeItem, value); } }

        [Category("Jade"), Localizable(true)]
        public string CleanMenuText { get { return GetCaption(_cleanItem); } set { SetCaption(_cleanItem, value); } }

        #endregion

        public void ResetColors()
        {
            BackColor = Renderer.ColorTable.RichTextBoxBackground.NormalStart;
            ForeColor = Renderer.ColorTable.RichTextBoxText.Normal;
        }

        /// <summary>
        /// The item's Name keeps the built-in caption and its Tag the one given.
        /// </summary>
        private static ToolStripMenuItem CreateItem(string defaultText, EventHandler onClick)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(defaultText) { Name = defaultText, Tag = string.Empty };
            if (onClick != null)
            {
                item.Click += onClick;
            }
            return item;
        }

        private static string GetCaption(ToolStripMenuItem item)
        {
            return (string)item.Tag;
        }

        private static void SetCaption(ToolStripMenuItem item, string value)
        {
            item.Tag = value ?? string.Empty;
            item.Text = string.IsNullOrEmpty(value) ? item.Name : value;
        }

        private void Menu_Opening(object sender, CancelEventArgs e)
        {
            bool editable = !ReadOnly;
            bool selected = SelectionLength > 0;
            _cutItem.Enabled = editable && selected;
            _copyItem.Enabled = selected;
            _insertItem.Enabled = editable;
            _deleteItem.Enabled = editable && selected;
            _formatItem.Enabled = editable;
        }

        private Font SelectionFontOrDefault
        {
            // SelectionFont is null when the selection mixes fonts.
            get { return SelectionFont ?? Font; }
        }

        private void ToggleSelectionStyle(FontStyle style)
        {
            Font font = SelectionFontOrDefault;
            SelectionFont = new Font(font, font.Style ^ style);
        }

        private void SetSelectionSize(float size)
        {
            Font font = SelectionFontOrDefault;
            SelectionFont = new Font(font.FontFamily, size, font.Style);
        }

        private void ChooseSelectionFont()
        {
            using (FontDialog dialog = new FontDialog { Font = SelectionFontOrDefault })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SelectionFont = dialog.Font;
                }
            }
        }

        /// <summary>
        /// Gives the selection the box's own font and colours, without bullets or indent.
        /// </summary>
        private void CleanSelection()
        {
            SelectionFont = Font;
            SelectionColor = ForeColor;
            SelectionBackColor = BackColor;
            SelectionBullet = false;
            SelectionIndent = 0;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            OnPropertyChanged("Enabled");
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            OnPropertyChanged("Text");
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            OnPropertyChanged("Visible");
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);
            OnPropertyChanged("ReadOnly");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
