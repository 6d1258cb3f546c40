using System.Drawing;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Container;
using Xunit;

namespace Alrivel.Jade.Pebbles.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void PanelShowsTheContentAndTitleOfTheSelectedNode()
        {
            using (var form = new Form { Size = new Size(500, 300) })
            {
                var panel = new NavigationPanelControl { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                var general = new NavigationNode("General") { TitleText = "General settings", ContentControl = new Label { Text = "general page" } };
                var mail = new NavigationNode("Mail") { ContentControl = new Label { Text = "mail page" } };
                panel.Tree.Nodes.Add(general);
                panel.Tree.Nodes.Add(mail);
                // Selected before the form shows, as the settings dialogs do.
                panel.Tree.SelectedNode = general;
                form.Show();
                Application.DoEvents();

                var header = panel.Controls.Find("headerLabel", true)[0];
                Assert.True(general.ContentControl.Visible);
                Assert.Null(mail.ContentControl.Parent);
                Assert.Equal("General settings", header.Text);
                Assert.True(general.ContentControl.Width > 200);

                panel.Tree.SelectedNode = mail;
                Application.DoEvents();
                Assert.True(mail.ContentControl.Visible);
                Assert.Null(general.ContentControl.Parent);
                Assert.Equal("Mail", header.Text);

                panel.EnableHeader = false;
                Application.DoEvents();
                Assert.False(header.Visible);
                panel.Tree.SelectedNode = general;
                Application.DoEvents();
                Assert.True(general.ContentControl.Visible);
            }
        }
    }
}
