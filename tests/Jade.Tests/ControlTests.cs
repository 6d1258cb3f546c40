using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Alrivel.Jade;
using Alrivel.Jade.Pebbles.Object;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Binding;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Alrivel.Jade.Tests
{
    public class ControlTests
    {
        private static readonly JadeRenderState[] States =
        {
            JadeRenderState.Normal, JadeRenderState.Hovered, JadeRenderState.Pushed,
            JadeRenderState.Selected, JadeRenderState.Checked, JadeRenderState.Disabled,
        };

        /// <summary>
        /// Paints a control as WM_PAINT does, background then foreground, into a bitmap of its size.
        /// </summary>
        private static Bitmap Paint(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                var args = new PaintEventArgs(graphics, new Rectangle(Point.Empty, control.Size));
                foreach (string name in new[] { "OnPaintBackground", "OnPaint" })
                {
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
                }
            }
            return bitmap;
        }

        private static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        private static void AssertNear(Color expected, Color actual)
        {
            int distance = Math.Abs(expected.R - actual.R) + Math.Abs(expected.G - actual.G) + Math.Abs(expected.B - actual.B);
            Assert.True(distance < 30, $"expected about {expected}, got {actual}");
        }

        [Fact]
        public void FormWithEachControlShowsAndPaintsInEachRenderState()
        {
            var errors = new List<Exception>();
            ThreadExceptionHandler(errors, () =>
            {
                using (var form = new JadeForm { Size = new Size(640, 480), Text = "Jade" })
                {
                    var tabs = new JadeTabControl { Location = new Point(300, 10), Size = new Size(300, 120) };
                    tabs.TabPages.Add(new JadeTabPage { Text = "One" });
                    tabs.TabPages.Add(new JadeTabPage { Text = "Two" });
                    var group = new JadeGroupBox { Location = new Point(10, 200), Size = new Size(200, 100), Text = "Group", Image = new Bitmap(16, 16) };
                    group.Controls.Add(new JadeLabel { Location = new Point(5, 30), Text = "In group", AutoSize = true });
                    var split = new JadeSplitContainer { Location = new Point(300, 140), Size = new Size(300, 100) };
                    split.Panel1.Controls.Add(new JadeTreeView { Dock = DockStyle.Fill });
                    var panel = new JadePanel { Location = new Point(220, 200), Size = new Size(70, 60), BorderStyle = BorderStyle.FixedSingle, UseRoundEdges = true };
                    panel.Controls.Add(new JadeButton { Location = new Point(5, 5), Size = new Size(60, 24), Text = "Inner" });
                    var user = new JadeUserControl { Location = new Point(220, 270), Size = new Size(70, 40) };
                    var list = new JadeListView { Location = new Point(300, 250), Size = new Size(150, 80), OwnerDraw = true, View = View.List };
                    list.Items.Add("item");
                    form.Controls.AddRange(new Control[]
                    {
                        new JadeButton { Location = new Point(10, 10), Size = new Size(90, 28), Text = "Button", Image = new Bitmap(8, 8) },
                        new JadeLabel { Location = new Point(10, 45), Size = new Size(90, 20), Text = "Label", BorderStyle = BorderStyle.FixedSingle },
                        new JadeCheckBox { Location = new Point(10, 70), Size = new Size(120, 24), Text = "Check", CheckState = CheckState.Indeterminate },
                        new JadeCheckBox { Location = new Point(140, 70), Size = new Size(90, 24), Text = "Toggle", Appearance = Appearance.Button, Checked = true },
                        new JadeRadioButton { Location = new Point(10, 100), Size = new Size(120, 24), Text = "Radio" },
                        new JadeNumericUpDown { Location = new Point(10, 130), Size = new Size(80, 20) },
                        new JadeTextBox { Location = new Point(100, 130), Size = new Size(80, 20), Text = "text" },
                        new JadeRichTextBox { Location = new Point(10, 160), Size = new Size(180, 35), Text = "rich" },
                        new JadeSlider { Location = new Point(200, 10), Size = new Size(60, 22) },
                        new JadeWaitingCircle { Location = new Point(200, 40), Size = new Size(60, 60), Spinning = true },
                        new JadePictureBox { Location = new Point(200, 110), Size = new Size(30, 30), Image = new Bitmap(30, 30) },
                        new JadeHScrollBar { Location = new Point(10, 320), Size = new Size(150, 17) },
                        new JadeVScrollBar { Location = new Point(170, 320), Size = new Size(17, 100) },
                        new JadeComboBox { Location = new Point(300, 340), Size = new Size(120, 21) },
                        new JadeDataGridView { Location = new Point(10, 360), Size = new Size(150, 80) },
                        new JadeStatusStrip { Items = { new ToolStripStatusLabel("Ready") } },
                        tabs, group, split, panel, user, list,
                    });
                    form.Show();
                    Application.DoEvents();

                    var painted = new List<string>();
                    foreach (Control control in form.Controls.Cast<Control>().Concat(new Control[] { form, panel.Controls[0], group.Controls[0] }))
                    {
                        var renderer = control.GetType().GetProperty("Renderer")?.GetValue(control, null) as JadeRenderer;
                        foreach (JadeRenderState state in renderer == null ? new[] { JadeRenderState.Normal } : States)
                        {
                            if (renderer != null)
                            {
                                renderer.RenderState = state;
                            }
                            Paint(control).Dispose();
                        }
                        painted.Add(control.GetType().Name);
                    }
                    Application.DoEvents();
                    Assert.Equal(25, painted.Count);

                    // The state picks the colours: a hovered button is filled from the hovered
                    // gradient, a checked toggle from the checked one, a disabled form greys.
                    var button = (JadeButton)form.Controls[0];
                    button.Renderer.RenderState = JadeRenderState.Hovered;
                    using (Bitmap bitmap = Paint(button))
                    {
                        AssertNear(button.BackColorStyle.HoveredStart, bitmap.GetPixel(3, 2));
                    }
                    var toggle = (JadeCheckBox)form.Controls[3];
                    toggle.Renderer.RenderState = JadeRenderState.Checked;
                    using (Bitmap bitmap = Paint(toggle))
                    {
                        AssertNear(toggle.ToggleColorStyle.CheckedStart, bitmap.GetPixel(3, 2));
                    }
                    form.Renderer.RenderState = JadeRenderState.Normal;
                    form.Enabled = false;
                    using (Bitmap bitmap = Paint(form))
                    {
                        AssertNear(form.BackColorStyle.DisabledStart, bitmap.GetPixel(form.ClientSize.Width - 2, form.ClientSize.Height - 30));
                    }
                }
            });
            Assert.Empty(errors);
        }

        private static void ThreadExceptionHandler(List<Exception> errors, Action action)
        {
            System.Threading.ThreadExceptionEventHandler handler = (s, e) => errors.Add(e.Exception);
            Application.ThreadException += handler;
            try
            {
                action();
            }
            finally
            {
                Application.ThreadException -= handler;
            }
        }

        [Fact]
        public void ButtonBackgroundsOfZeroWidthPaintWithoutError()
        {
            using (var bitmap = new Bitmap(10, 10))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                var empty = new Rectangle(0, 0, 0, 10);
                new JadeButtonRenderer().DrawBackground(graphics, empty, true, Color.White, Color.Red, Color.Blue);
                new JadeRadioButtonRenderer().DrawButtonBackground(graphics, empty, true, Color.White, Color.Red, Color.Blue);
            }
        }

        [Fact]
        public void ListViewDrawsItsOwnItemsWithImagesScaledToFixHeaderImageSize()
        {
            using (var images = new ImageList { ImageSize = new Size(32, 32) })
            using (var list = new JadeListView { Size = new Size(200, 100), OwnerDraw = true, View = View.List, SmallImageList = images, FixHeaderImageSize = new Size(16, 16), BackColor = Color.White })
            using (var red = new Bitmap(32, 32))
            using (var bitmap = new Bitmap(200, 20))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                using (Graphics g = Graphics.FromImage(red))
                {
                    g.Clear(Color.Red);
                }
                images.Images.Add(red);
                ListViewItem item = list.Items.Add("Picture", 0);
                var args = new DrawListViewItemEventArgs(graphics, item, new Rectangle(0, 0, 200, 20), 0, 0);
                Raise(list, "OnDrawItem", args);

                AssertNear(Color.Red, bitmap.GetPixel(8, 10));
                AssertNear(Color.White, bitmap.GetPixel(17, 1));
                Assert.Contains(Enumerable.Range(19, 60).Select(x => bitmap.GetPixel(x, 10)), c => c.R < 128);
            }
        }

        [Fact]
        public void GroupBoxCollapsesToItsHeaderAndExpandsAgain()
        {
            using (var form = new JadeForm())
            {
                var group = new JadeGroupBox { Size = new Size(200, 150), Text = "Message", TextPadding = new Padding(22, 3, 3, 3) };
                var inner = new JadePanel { Location = new Point(4, 26), Size = new Size(190, 100) };
                group.Controls.Add(inner);
                form.Controls.Add(group);
                form.Show();
                int header = group.HeaderHeight;
                Assert.True(header < 30 && group.DisplayRectangle.Top >= header);

                // A click on the expander at the right end of the header collapses the box.
                Raise(group, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 200 - 10, header / 2, 0));
                Assert.False(group.IsExpanded);
                Assert.Equal(header, group.Height);
                Assert.False(group.ClientRectangle.IntersectsWith(inner.Bounds));

                // A height given while collapsed is kept for the next expansion.
                group.Height = 180;
                Assert.Equal(header, group.Height);
                Raise(group, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 200 - 10, header / 2, 0));
                Assert.True(group.IsExpanded);
                Assert.Equal(180, group.Height);

                group.IsExpanded = false;
                group.IsExpanded = true;
                Assert.Equal(180, group.Height);

                // Without an expander a click there does nothing.
                group.HasExpander = false;
                Raise(group, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 200 - 10, header / 2, 0));
                Assert.True(group.IsExpanded);
            }
        }

        public class Model
        {
            public bool Enabled { get; set; }

            public bool Switched { get; set; }
        }

        [Fact]
        public void CheckBoxAndSliderRaisePropertyChangedForBindingAgent()
        {
            using (var check = new JadeCheckBox())
            using (var slider = new JadeSlider())
            using (var agent = new BindingAgent())
            {
                var model = new Model();
                agent.Add(check, "Checked", model, "Enabled");
                agent.Add(slider, "SliderValueOn", model, "Switched");

                check.Checked = true;
                Assert.True(model.Enabled);
                check.Checked = false;
                Assert.False(model.Enabled);

                slider.SliderValue = JadeSlider.SliderValueKind.On;
                Assert.True(model.Switched);

                // A PropertyNotify listener can veto a change; then nothing reaches the model.
                slider.PropertyNotify += (s, e) => e.Cancel = true;
                slider.SliderValue = JadeSlider.SliderValueKind.Off;
                Assert.True(slider.SliderValueOn);
                Assert.True(model.Switched);
            }
        }

        public class Texts
        {
            private class Manager : ResourceManager
            {
                public override string GetString(string name) => name == "TwoDesc" ? "Second item" : "2nd";
            }

            public static ResourceManager ResourceManager { get; } = new Manager();
        }

        public enum Sample
        {
            One,
            [EnumDescriptionResource("TwoDesc", typeof(Texts))]
            [EnumCodeResource("TwoCode", typeof(Texts))]
            Two_Words,
        }

        [Fact]
        public void ComboBoxShowsEnumValuesInEachFormat()
        {
            using (var combo = new JadeComboBox { FormattingEnabled = true })
            {
                combo.Items.Add(Sample.Two_Words);
                combo.Items.Add("Plain_Text");
                var expected = new Dictionary<JadeComboBox.AutoEnumFormatKind, string>
                {
                    { JadeComboBox.AutoEnumFormatKind.Description, "Second item" },
                    { JadeComboBox.AutoEnumFormatKind.Code, "2nd" },
                    { JadeComboBox.AutoEnumFormatKind.Pure, "Two_Words" },
                    { JadeComboBox.AutoEnumFormatKind.UnderscoreToSpace, "Two Words" },
                };
                foreach (var pair in expected)
                {
                    combo.AutoEnumFormat = pair.Key;
                    Assert.Equal(pair.Value, combo.GetItemText(combo.Items[0]));
                    // Only enum items are formatted; strings stay as they are.
                    Assert.Equal("Plain_Text", combo.GetItemText(combo.Items[1]));
                }
            }
        }

        [Fact]
        public void RichTextBoxMenuAppliesBoldToTheSelection()
        {
            using (var form = new JadeForm())
            {
                var box = new JadeRichTextBox { Size = new Size(200, 100), Text = "hello world", BoldMenuText = "" };
                form.Controls.Add(box);
                form.Show();
                box.FormatMenuText = "Formatting";

                var format = box.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Formatting");
                var bold = format.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "Bold");
                box.Select(0, 5);
                bold.PerformClick();

                Assert.True(box.SelectionFont.Bold);
                box.Select(6, 5);
                Assert.False(box.SelectionFont.Bold);

                // The same item takes bold away again.
                box.Select(0, 5);
                bold.PerformClick();
                Assert.False(box.SelectionFont.Bold);
            }
        }
    }
}
