/*
 * Tree view that draws each NavigationNode itself as a gradient-filled, bordered row with its
 * image and text, choosing colours by the node's state. Mouse moves record the node under the
 * pointer as the hovered node, and leaving the control or losing focus clears it. Each change
 * repaints the whole control. Nodes of other types fall back to default drawing. The colour and
 * padding properties are read on every paint, so a change shows at the next redraw.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Alrivel.Jade.Pebbles.Container {
    public class NavigationTree : TreeView {
        /// <summary>
        /// Sets up a flat, full-row look with no lines or expand glyphs and 30-pixel rows. The
        /// selection stays highlighted when focus moves away.
        /// </summary>
        public NavigationTree() : base() {
            this.DoubleBuffered = true;
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            SelectedColorStart = Color.FromArgb(235, 235, 235);
            SelectedColorEnd = Color.FromArgb(171, 171, 171);
            SelectedBorderColor = Color.FromArgb(171, 171, 171);
            HoveredColorStart = Color.FromArgb(255, 252, 222);
            HoveredColorEnd = Color.FromArgb(254, 211, 100);
            HoveredBorderColor = Color.FromArgb(254, 211, 100);
            FocusedColorStart = Color.FromArgb(254, 211, 100);
            FocusedColorEnd = Color.FromArgb(251, 140, 60);
            FocusedBorderColor = Color.FromArgb(251, 140, 60);
            DisabledColorStart = Color.FromArgb(235, 235, 235);
            DisabledColorEnd = Color.FromArgb(171, 171, 171);
            DisabledBorderColor = Color.FromArgb(171, 171, 171);
            ImagePadding = 5;
            TextPadding = 5;
            FullRowSelect = true;
            HideSelection = false;
            ItemHeight = 30;
            ShowLines = false;
            ShowPlusMinus = false;
            ShowRootLines = false;
        }

        /// <summary>
        /// Hit-tests the pointer on every move. HoveredNode repaints only when the node under the
        /// pointer changes, and it becomes null over empty space.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            _currentMouseMoveArgs = e;

            var info = HitTest(e.Location);
            HoveredNode = info.Node;

            _lastMouseMoveArgs = _currentMouseMoveArgs;

            base.OnMouseMove(e);
        }

        /// <summary>
        /// Clearing the hover on lost focus, leave and mouse leave keeps an old hover highlight
        /// from staying once the pointer or focus goes elsewhere.
        /// </summary>
        protected override void OnLostFocus(EventArgs e) {
            HoveredNode = null;

            base.OnLostFocus(e);
        }

        protected override void OnLeave(EventArgs e) {
            HoveredNode = null;

            base.OnLeave(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            HoveredNode = null;

            base.OnMouseLeave(e);
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e) {
            var node = e.Node as NavigationNode;

            // Make sure we only draw visible nodes
            if (!e.Node.IsVisible || e.Bounds.Width == 0 || e.Bounds.Height == 0)
                return;

            Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);

            // Calculate the correct width of the node depending
            // on the level and tabs the nodes are nested into.
            if (e.Node.Level > 0) {
                // Nested nodes are shifted right by Indent per level. Indent 19 at level 2 moves
                // the row 38 pixels right and narrows it by 38.
                int indent = e.Node.TreeView.Indent * e.Node.Level;
                bounds.Width -= indent;
                bounds.X += indent;
            }

            if (node != null) {
                // States are checked in priority order: focused, selected, grayed, then hot or
                // tracked-hovered. The first match wins, so a focused node never shows the hover
                // colours.
                if ((e.State & TreeNodeStates.Focused) == TreeNodeStates.Focused) {
                    RenderNode(e.Graphics, node, bounds, FocusedColorStart, FocusedColorEnd, FocusedBorderColor,
                        ImagePadding, TextPadding);
                    return;
                }

                if ((e.State & TreeNodeStates.Selected) == TreeNodeStates.Selected) {
                    RenderNode(e.Graphics, node, bounds, SelectedColorStart, SelectedColorEnd, SelectedBorderColor,
                        ImagePadding, TextPadding);
                    return;
                }

                if ((e.State & TreeNodeStates.Grayed) == TreeNodeStates.Grayed) {
                    RenderNode(e.Graphics, node, bounds, DisabledColorStart, DisabledColorEnd, DisabledBorderColor,
                        ImagePadding, TextPadding);
                    return;
                }

                if ((e.State & TreeNodeStates.Hot) == TreeNodeStates.Hot || e.Node == _hoveredNode) {
                    RenderNode(e.Graphics, node, bounds, HoveredColorStart, HoveredColorEnd, HoveredBorderColor,
                        ImagePadding, TextPadding);
                    return;
                }

                // Any other NavigationNode gets a flat fill and border in its own BackColor.
                RenderNode(e.Graphics, node, bounds, e.Node.BackColor, e.Node.BackColor, e.Node.BackColor,
                    ImagePadding, TextPadding);
                return;
            }

            // Nodes that are not NavigationNode are drawn by the TreeView itself.
            e.DrawDefault = true;
            base.OnDrawNode(e);
        }

        /// <summary>
        /// Paints one row: a vertical gradient background, then a border, then the node image, then
        /// the text in the tree's Font and ForeColor. The border rectangle is one pixel smaller
        /// than bounds, because a GDI+ outline covers width plus one pixels.
        /// </summary>
        protected static void RenderNode(Graphics context, NavigationNode node, Rectangle bounds,
            Color start, Color end, Color border, int imagePadding, int textPadding) {
            // Create the brush for the background
            var brush = new LinearGradientBrush(bounds, start, end, LinearGradientMode.Vertical);
            // Reshapes the gradient into a bell curve whose focus lies 60% of the way down the
            // row.
            brush.SetSigmaBellShape(0.6f, 0.4f);

            // Fill the background
            context.FillRectangle(brush, bounds);
            brush.Dispose();

            // Create the border rectangle
            Rectangle borderRect = new Rectangle(bounds.Location, new Size(bounds.Width - 1, bounds.Height - 1));

            // Create the border pen
            Pen borderPen = new Pen(border);

            // Draw the border
            context.DrawRectangle(borderPen, borderRect);
            borderPen.Dispose();

            // Paint the image
            var imageStartPoint = new Point(0, 0);
            var image = NavigationNode.GetCurrentImage(node);
            if (image != null) {
                imageStartPoint = NavigationNode.CalculateImageStartPoint(bounds, image);
                imageStartPoint.X += imagePadding;
                context.DrawImage(image, imageStartPoint);
            }

            // Paint the text
            Point textStartPoint = NavigationNode.CalculateTexStartPoint(bounds, node.Text, node.TreeView.Font);
            // With an image, the text starts after the image's position, its width and
            // textPadding. With bounds X 0, both paddings 5 and a 16-pixel image: image at 5, text
            // at 5 + 5 + 16 = 26.
            if (image != null) {
                textStartPoint.X += imageStartPoint.X;
                textStartPoint.X += textPadding;
                textStartPoint.X += image.Width;
            }
            using (var textBrush = new SolidBrush(node.TreeView.ForeColor))
                context.DrawString(node.Text, node.TreeView.Font, textBrush, textStartPoint);
        }

        /// <summary>
        /// Setting a different node invalidates the whole control, so both the old and the new
        /// hovered rows repaint. Assigning the same node again does nothing.
        /// </summary>
        protected TreeNode HoveredNode {
            get { return _hoveredNode; }
            set {
                if (value != _hoveredNode) {
                    _hoveredNode = value;

                    Invalidate();
                }
            }
        }

        public Color SelectedColorStart { get; set; }
        public Color SelectedColorEnd { get; set; }
        public Color SelectedBorderColor { get; set; }
        public Color HoveredColorStart { get; set; }
        public Color HoveredColorEnd { get; set; }
        public Color HoveredBorderColor { get; set; }
        public Color FocusedColorStart { get; set; }
        public Color FocusedColorEnd { get; set; }
        public Color FocusedBorderColor { get; set; }
        public Color DisabledColorStart { get; set; }
        public Color DisabledColorEnd { get; set; }
        public Color DisabledBorderColor { get; set; }
        public int ImagePadding { get; set; }
        public int TextPadding { get; set; }

        private MouseEventArgs _lastMouseMoveArgs = null;
        private MouseEventArgs _currentMouseMoveArgs = null;
        private TreeNode _hoveredNode = null;
    }
}
