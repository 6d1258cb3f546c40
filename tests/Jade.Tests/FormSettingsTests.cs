using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Alrivel.Jade.Tests
{
    public class FormSettingsTests
    {
        private static Form CreateForm()
        {
            var form = new Form { Name = "FormSettingsTestForm", StartPosition = FormStartPosition.Manual, Location = new Point(5, 5), Size = new Size(200, 150) };
            var panel = new Panel { Name = "optionsPanel", Location = new Point(0, 60), Size = new Size(180, 40) };
            panel.Controls.Add(new CheckBox { Name = "activeBox", Location = new Point(0, 0) });
            var combo = new ComboBox { Name = "modeBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(0, 30) };
            combo.Items.AddRange(new object[] { "one", "two", "three" });
            combo.SelectedIndex = 0;
            form.Controls.Add(new TextBox { Name = "nameBox", Location = new Point(0, 0) });
            form.Controls.Add(combo);
            form.Controls.Add(panel);
            return form;
        }

        [Fact]
        public void ControllerSavesAndRestoresBoundsAndControlValues()
        {
            string folder = Path.Combine(Path.GetTempPath(), "jade-formsettings-" + Guid.NewGuid().ToString("N"));
            string oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            try
            {
                using (Form form = CreateForm())
                {
                    form.Show();
                    form.Bounds = new Rectangle(40, 30, 320, 240);
                    form.Controls["nameBox"].Text = "Alice";
                    ((ComboBox)form.Controls["modeBox"]).SelectedIndex = 2;
                    ((CheckBox)form.Controls["optionsPanel"].Controls["activeBox"]).Checked = true;
                    new FormSettingsController(form, FormSettingsController.Options.Form | FormSettingsController.Options.Data).Save();
                }

                Assert.NotEmpty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
                using (Form form = CreateForm())
                {
                    new FormSettingsController(form, FormSettingsController.Options.All).Load(FormSettingsController.Options.All);
                    form.Show();
                    Assert.Equal(new Rectangle(40, 30, 320, 240), form.Bounds);
                    Assert.Equal("Alice", form.Controls["nameBox"].Text);
                    Assert.Equal(2, ((ComboBox)form.Controls["modeBox"]).SelectedIndex);
                    Assert.True(((CheckBox)form.Controls["optionsPanel"].Controls["activeBox"]).Checked);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldConfigHome);
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
