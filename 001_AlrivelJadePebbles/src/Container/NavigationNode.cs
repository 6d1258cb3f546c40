/*
 * Tree node that carries a title, a preference entry and a content control, plus the layout
 * helpers NavigationTree uses to draw nodes itself. The constructors mirror TreeNode's, and the
 * key-based overloads set ImageKey and SelectedImageKey after the base call. The static helpers
 * centre an image or text vertically in a node's bounds, and pick the image that matches the
 * node's selection state.
 */
using System.Windows.Forms;
using System.Drawing;
using Alrivel.Jade.Pebbles.Object;

namespace Alrivel.Jade.Pebbles.Container {
    public class NavigationNode : TreeNode {
        public NavigationNode(string text) : base(text) { }
        public NavigationNode(string text, TreeNode[] children) : base(text, children) { }
        public NavigationNode(string text, int imageIndex) : base(text, imageIndex, imageIndex) { }
        public NavigationNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex) { }
        /// <summary>
        /// The base call takes only the text, so the image keys are assigned as properties
        /// afterwards.
        /// </summary>
        public NavigationNode(string text, string imageKey, string selectedImageKey) : base(text) {
            ImageKey = imageKey;
            SelectedImageKey = selectedImageKey;
        }
        public NavigationNode(string text, string imageKey) : base(text) {
            ImageKey = imageKey;
        }
        public NavigationNode(string text, int imageIndex, int selectedImageIndex, TreeNode[] children) : base(text, imageIndex, selectedImageIndex, children) { }
        public NavigationNode(string text, string imageKey, string selectedImageKey, TreeNode[] children) : base(text, children) {
            ImageKey = imageKey;
            SelectedImageKey = selectedImageKey;
        }

        /// <summary>
        /// X is the left edge of the bounds and Y centres the image. Bounds Y 30, height 30 and a
        /// 16-pixel image give 45 - 8 = 37.
        /// </summary>
        public static Point CalculateImageStartPoint(Rectangle bounds, Image image) {
            var middlePoint = CalculateMiddlePoint(bounds);
            var startPoint = new Point(bounds.X, middlePoint.Y - image.Height / 2);

            return startPoint;
        }

        /// <summary>
        /// Only Y is computed; X is always 0, and callers add any horizontal offset. Example:
        /// bounds Y 30, height 30 and text 15 pixels high give 45 - 7 = 38, by integer division.
        /// </summary>
        public static Point CalculateTexStartPoint(Rectangle bounds, string text, Font font) {
            var middlePoint = CalculateMiddlePoint(bounds);
            var dimension = TextRenderer.MeasureText(text, font);
            var startPoint = new Point(0, middlePoint.Y - dimension.Height / 2);

            return startPoint;
        }

        public static Point CalculateMiddlePoint(Rectangle bounds) {
            return new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
        }

        /// <summary>
        /// Returns null when there is no node, tree or ImageList. A selected node first uses
        /// SelectedImageIndex, then SelectedImageKey. Otherwise, or when neither is set, ImageIndex
        /// and then ImageKey are used, with -1 or empty meaning unset.
        /// </summary>
        public static Image GetCurrentImage(TreeNode node) {
            if (node == null || node.TreeView == null || node.TreeView.ImageList == null)
                return null;

            if (node.IsSelected && node.SelectedImageIndex != -1) {
                return node.TreeView.ImageList.Images[node.SelectedImageIndex];
            }

            if (node.IsSelected && !string.IsNullOrEmpty(node.SelectedImageKey)) {
                return node.TreeView.ImageList.Images[node.SelectedImageKey];
            }

            if (node.ImageIndex != -1) {
                return node.TreeView.ImageList.Images[node.ImageIndex];
            }

            if (!string.IsNullOrEmpty(node.ImageKey)) {
                return node.TreeView.ImageList.Images[node.ImageKey];
            }

            return null;
        }

        public string TitleText { get; set; }
        public IPreferenceEntry Entry { get; set; }
        /// <summary>
        /// The control NavigationPanelControl shows while this node is selected.
        /// </summary>
        public Control ContentControl { get; set; }
    }
}
