using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Env;

namespace Alrivel.Updater
{
    /// <summary>
    /// The development tool (-generator): writes the update definition of a folder, the product
    /// with its version and platform and each file of the folder with its hash, size, date and
    /// file version, in the form UpdateHandler reads.
    /// </summary>
    public class GeneratorForm : Form
    {
        private readonly TextBox folderTextBox = new TextBox();
        private readonly TextBox productNameTextBox = new TextBox();
        private readonly TextBox versionTextBox = new TextBox();
        private readonly ComboBox platformComboBox = new ComboBox();
        private readonly TextBox rootUrlTextBox = new TextBox();
        private readonly TextBox definitionFileTextBox = new TextBox();
        private readonly Button folderButton = new Button();
        private readonly Button definitionFileButton = new Button();
        private readonly Button generateButton = new Button();
        private readonly Label statusLabel = new Label();

        public GeneratorForm()
        {
            SuspendLayout();
            AddRow(0, "Folder:", folderTextBox, folderButton);
            AddRow(1, "Product name:", productNameTextBox, null);
            AddRow(2, "Version:", versionTextBox, null);
            AddRow(3, "Platform:", platformComboBox, null);
            AddRow(4, "Root URL:", rootUrlTextBox, null);
            AddRow(5, "Definition file:", definitionFileTextBox, definitionFileButton);
            platformComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            platformComboBox.DataSource = Enum.GetValues(typeof(PlatformKind));
            folderButton.Click += FolderButton_Click;
            definitionFileButton.Click += DefinitionFileButton_Click;
            generateButton.Text = "Generate";
            generateButton.Location = new Point(346, 190);
            generateButton.Size = new Size(110, 26);
            generateButton.TabIndex = 20;
            generateButton.Click += GenerateButton_Click;
            statusLabel.Location = new Point(12, 194);
            statusLabel.Size = new Size(326, 40);
            Controls.Add(generateButton);
            Controls.Add(statusLabel);
            ClientSize = new Size(470, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Icon = Images.updater;
            Text = "Update Definition Generator";
            Name = "GeneratorForm";
            ResumeLayout(false);
        }

        private void AddRow(int row, string text, Control input, Button button)
        {
            int top = 12 + row * 29;
            Controls.Add(new Label { Text = text, Location = new Point(12, top + 3), Size = new Size(100, 20) });
            input.Location = new Point(116, top);
            input.Size = new Size(button == null ? 340 : 300, 22);
            input.TabIndex = row * 2;
            Controls.Add(input);
            if (button != null)
            {
                button.Text = "...";
                button.Location = new Point(422, top - 1);
                button.Size = new Size(34, 24);
                button.TabIndex = row * 2 + 1;
                Controls.Add(button);
            }
        }

        private void FolderButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = folderTextBox.Text })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    folderTextBox.Text = dialog.SelectedPath;
                }
            }
        }

        private void DefinitionFileButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { FileName = definitionFileTextBox.Text, Filter = "Update definition (*.xml)|*.xml|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    definitionFileTextBox.Text = dialog.FileName;
                }
            }
        }

        private void GenerateButton_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateDefinition definition = CreateDefinition();
                UpdateDefinition.Serialize(definitionFileTextBox.Text, definition);
                statusLabel.Text = string.Format("{0} files written to {1}", definition.Products[0].List.Files.Count, definitionFileTextBox.Text);
            }
            catch (Exception exception)
            {
                statusLabel.Text = exception.Message;
            }
        }

        private UpdateDefinition CreateDefinition()
        {
            var product = new UpdateDefinition.ProductNode
            {
                Name = productNameTextBox.Text,
                Version = new Version(versionTextBox.Text),
                Platform = (PlatformKind)platformComboBox.SelectedItem,
            };
            product.List.RootUrl = rootUrlTextBox.Text;

            string folder = Path.GetFullPath(folderTextBox.Text);
            string definitionFile = Path.GetFullPath(definitionFileTextBox.Text);
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                if (file == definitionFile)
                {
                    continue;
                }
                var info = new FileInfo(file);
                Version fileVersion;
                Version.TryParse(FileVersionInfo.GetVersionInfo(file).FileVersion, out fileVersion);
                product.List.Files.Add(new UpdateDefinition.FileNode
                {
                    Url = file.Substring(folder.TrimEnd(Path.DirectorySeparatorChar).Length + 1).Replace(Path.DirectorySeparatorChar, '/'),
                    ShaHash = UpdateHandler.CreateFileHash(file),
                    Size = info.Length,
                    DateTime = info.LastWriteTime,
                    Version = fileVersion,
                });
            }

            var definition = new UpdateDefinition();
            definition.Products.Add(product);
            return definition;
        }
    }
}
