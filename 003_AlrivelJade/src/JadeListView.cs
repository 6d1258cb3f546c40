namespace Alrivel.Jade
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// List view that, with OwnerDraw set and no DrawItem handler of the caller, draws its items
    /// itself: the item's image scaled to FixHeaderImageSize, then its text; selected items on the
    /// highlight colour. Details sub-items and column headers are drawn by the system.
    /// </summary>
    public class JadeListView : ListView, IBindingPropertyChanged
    {
        private const int ImageTextGap = 3;

        private readonly Size DefaultFixHeaderImageSize = new Size(16, 16);

        private DrawListViewItemEventHandler _drawItem;

        public event PropertyChangedEventHandler PropertyChanged;

        public JadeListView()
        {
            DoubleBuffered = true;
            ResetFixHeaderImageSize();
        }

        /// <summary>
        /// The size every item image is drawn at when the list draws its own items.
        /// </summary>
        [Category("Jade")]
        public Size FixHeaderImageSize { get; set; }

        public void ResetFixHeaderImageSize()
        {
            FixHeaderImageSize = DefaultFixHeaderImageSize;
        }

        public bool ShouldSerializeFixHeaderImageSize()
        {
            return FixHeaderImageSize != DefaultFixHeaderImageSize;
        }

        /// <summary>
        /// Handlers given here replace the list's own item drawing.
        /// </summary>
        public new event DrawListViewItemEventHandler DrawItem
        {
            add { _drawItem += value; base.DrawItem += value; }
            remove { _drawItem -= value; base.DrawItem -= value; }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (_drawItem != null)
            {
                base.OnDrawItem(e);
                return;
            }
            if (View == View.Details)
            {
                // Details rows are drawn per sub-item in OnDrawSubItem.
                return;
            }

            DrawOwnItem(e.Graphics, e.Item, e.Bounds);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        private void DrawOwnItem(Graphics graphics, ListViewItem item, Rectangle bounds)
        {
            bool selected = item.Selected && (Focused || !HideSelection);
            Color back = selected ? SystemColors.Highlight : BackColor;
            Color fore = selected ? SystemColors.HighlightText : item.ForeColor;
            using (SolidBrush brush = new SolidBrush(back))
            {
                graphics.FillRectangle(brush, bounds);
            }

            int textLeft = bounds.Left;
            ImageList images = (View == View.LargeIcon || View == View.Tile) ? LargeImageList : SmallImageList;
            Image image = GetItemImage(images, item);
            if (image != null)
            {
                Size size = FixHeaderImageSize;
                Rectangle imageRect = new Rectangle(bounds.Left, bounds.Top + (bounds.Height - size.Height) / 2, size.Width, size.Height);
                graphics.DrawImage(image, imageRect);
                textLeft = imageRect.Right + ImageTextGap;
            }

            Rectangle textRect = new Rectangle(textLeft, bounds.Top, Math.Max(0, bounds.Right - textLeft), bounds.Height);
            TextRenderer.DrawText(graphics, item.Text, item.Font ?? Font, textRect, fore,
                TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

        private static Image GetItemImage(ImageList images, ListViewItem item)
        {
            if (images == null)
            {
                return null;
            }
            if (item.ImageIndex >= 0 && item.ImageIndex < images.Images.Count)
            {
                return images.Images[item.ImageIndex];
            }
            if (!string.IsNullOrEmpty(item.ImageKey) && images.Images.ContainsKey(item.ImageKey))
            {
                return images.Images[item.ImageKey];
            }
            return null;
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

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            OnPropertyChanged("Visible");
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Owner-drawn items do not repaint on their own when the selection moves.
            if (OwnerDraw)
            {
                Invalidate();
            }
            OnPropertyChanged("SelectedItems");
        }
    }
}
