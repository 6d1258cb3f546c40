using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Alrivel.Jade.Pebbles.Container {
    /// <summary>
    /// A NavigationTree on the left and, on the right, the ContentControl of the selected
    /// NavigationNode under an optional header that shows the node's TitleText.
    /// </summary>
    public class NavigationPanelControl : JadeUserControl {
        private readonly NavigationTree _tree;
        private readonly JadeLabel _headerLabel;
        private readonly Panel _contentPanel;
        private readonly Panel _rightPanel;
        private bool _enableHeader = true;

        public NavigationPanelControl() {
            _tree = new NavigationTree();
            _headerLabel = new JadeLabel();
            _contentPanel = new Panel();
            _rightPanel = new Panel();
            SuspendLayout();

            _tree.Dock = DockStyle.Left;
            _tree.Name = "tree";
            _tree.Width = 160;
            _tree.TabIndex = 0;
            _tree.AfterSelect += Tree_AfterSelect;

            _headerLabel.Dock = DockStyle.Top;
            _headerLabel.Name = "headerLabel";
            _headerLabel.Height = 30;
            _headerLabel.Font = new Font(Font, FontStyle.Bold);
            _headerLabel.Padding = new Padding(6, 0, 0, 0);
            _headerLabel.TextAlign = ContentAlignment.MiddleLeft;

            _contentPanel.Dock = DockStyle.Fill;
            _contentPanel.Name = "contentPanel";

            // The Fill control is added first so that it is docked last and takes what the
            // header (or the tree) leaves.
            _rightPanel.Dock = DockStyle.Fill;
            _rightPanel.Name = "rightPanel";
            _rightPanel.TabIndex = 1;
            _rightPanel.Controls.Add(_contentPanel);
            _rightPanel.Controls.Add(_headerLabel);

            Controls.Add(_rightPanel);
            Controls.Add(_tree);
            Name = "NavigationPanelControl";
            Size = new Size(500, 300);
            ResumeLayout(false);
        }

        [Category("Appearance"), DefaultValue(true)]
        public bool EnableHeader {
            get { return _enableHeader; }
            set {
                _enableHeader = value;
                _headerLabel.Visible = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NavigationTree Tree {
            get { return _tree; }
        }

        protected override void OnLoad(EventArgs e) {
            // A node selected before the tree had a handle may not have raised AfterSelect.
            ShowNode(_tree.SelectedNode as NavigationNode);
            base.OnLoad(e);
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e) {
            ShowNode(e.Node as NavigationNode);
        }

        /// <summary>
        /// Replaces the shown content with the node's ContentControl; the replaced control stays
        /// with its node for the next time it is selected.
        /// </summary>
        private void ShowNode(NavigationNode node) {
            Control content = node?.ContentControl;
            if (content != null && content.Parent == _contentPanel)
                return;

            _contentPanel.SuspendLayout();
            _contentPanel.Controls.Clear();
            _headerLabel.Text = node == null ? string.Empty : (node.TitleText ?? node.Text);
            if (content != null) {
                content.Dock = DockStyle.Fill;
                _contentPanel.Controls.Add(content);
            }
            _contentPanel.ResumeLayout();
        }
    }
}
