/*
 * Saves and restores a Windows Forms window's state through a FormSettings object created for the
 * form's name. Depending on the Options flags, it stores window placement, the values of input
 * controls as an XML string, and "book" entries that event handlers fill or read. The constructor
 * loads the stored settings once. Save gathers every enabled part into that object and then
 * persists it in one call. Load(option) later applies the stored values back to the form; it has
 * to run after the form's controls exist, because controls are matched by name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

using Alrivel.Menhir;
using Alrivel.Menhir.Config;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;

namespace Alrivel.Jade
{
    public class FormSettingsController
    {
        /// <summary>
        /// Form whose placement and child controls are read on save and written on load.
        /// </summary>
        private Form _form;
        /// <summary>
        /// Fixed at construction; Load(option) applies only parts present both here and in its
        /// argument.
        /// </summary>
        private readonly Options _options;
        /// <summary>
        /// Whitelist of control names for the XML data; null means every supported control is
        /// considered.
        /// </summary>
        private readonly string[] _includedControls;
        /// <summary>
        /// Backing store shared by all Save/Load steps; its properties act as the in-memory copy
        /// until _settings.Save() persists them.
        /// </summary>
        private FormSettings _settings;

        /// <summary>
        /// Bit flags, so parts combine; All is 0x7, the union of Form, Data and Book.
        /// </summary>
        [Flags]
        public enum Options
        {
            None = 0x0,
            Form = 0x1,
            Data = 0x2,
            Book = 0x4,
            All = 0x7
        }

        /// <summary>
        /// Handler must fill BookSettingsQuery.Settings with book settings entries.
        /// </summary>
        public event EventHandler<EventArgsT<BookSettingsQuery>> RequestBook;

        /// <summary>
        /// Handler must save BookSettingsQuery.Settings with book settings entries.
        /// </summary>
        public event EventHandler<EventArgsT<BookSettingsQuery>> RespondBook;

        /// <summary>
        /// Passing null for the array makes every control eligible for data save and load.
        /// </summary>
        public FormSettingsController(Form form, Options options)
            : this(form, options, null)
        {
        }

        public FormSettingsController(Form form, Options options, params string[] includedControls)
        {
            this._form = form;
            this._options = options;
            this._includedControls = includedControls;

            // The settings are loaded here, before any caller can call Load(option); later Load
            // calls only apply these values to the form and never re-read storage.
            this._settings = new FormSettings(_form.Name);
            // The handler is attached before _settings.Load() so that errors raised during this
            // first load are already logged and marked handled.
            this._settings.Error += this.Settings_Error;
            this._settings.Load();
        }

        /// <summary>
        /// Logs the failing property and sets Handled, so a single bad property is passed over
        /// instead of stopping the whole load or save.
        /// </summary>
        private void Settings_Error(object sender, SettingsExceptionEventArgs e)
        {
            TraceLog.IgnoreException(String.Format("Error on loading or saving property {0}.", e.Property.Name), e.Exception);
            e.Handled = true;
        }

        /// <summary>
        /// True only when the Form bit is set; for example, Options.All gives true and Options.Data
        /// gives false.
        /// </summary>
        private bool UseFormSettings => (_options & Options.Form) == Options.Form;
        private bool UseDataSettings => (_options & Options.Data) == Options.Data;
        private bool UseBookSettings => (_options & Options.Book) == Options.Book;

        /// <summary>
        /// Each enabled part first copies its state into _settings, and _settings.Save() then
        /// persists it once. The Book step runs before that call, so entries added by RespondBook
        /// handlers are persisted too. _settings.Save() runs even when no option is set.
        /// </summary>
        public void Save()
        {
            if (UseFormSettings)
            {
                this.SaveForm();
            }

            if (UseDataSettings)
            {
                this.SaveData();
            }

            if (UseBookSettings)
            {
                this.SaveBook();
            }

            this._settings.Save();
        }

        /// <summary>
        /// Applies only the intersection of the constructor options and this argument. For example,
        /// built with Form|Data and called with All, it runs LoadForm and LoadData but not
        /// LoadBook. Any exception is logged and swallowed, so parts applied before the failure
        /// stay applied.
        /// </summary>
        public void Load(Options option)
        {
            try
            {
                if (UseFormSettings && ((option & Options.Form) == Options.Form))
                {
                    this.LoadForm();
                }

                if (UseDataSettings && ((option & Options.Data) == Options.Data))
                {
                    this.LoadData();
                }

                if (UseBookSettings && ((option & Options.Book) == Options.Book))
                {
                    this.LoadBook();
                }
            }
            catch (Exception exception)
            {
                TraceLog.IgnoreException(exception);
            }
        }

        /// <summary>
        /// Ignores empty or non-positive sizes and clamps each dimension to the screen manager's
        /// total size. Example: stored 2500x1200 with a limit of 1920x1080 gives 1920x1080.
        /// Fixed-border forms keep their designed size.
        /// </summary>
        private void LoadSize()
        {
            Size size = this._settings.Size;
            if (size != Size.Empty)
            {
                if (size.Width > 0 && size.Height > 0)
                {
                    Size maximumSize = Env.ScreenManager.CalcCompleteScreenSize();
                    if (this._form.FormBorderStyle == FormBorderStyle.Sizable ||
                        this._form.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                    {
                        this._form.Size = new Size(Math.Min(size.Width, maximumSize.Width), Math.Min(size.Height, maximumSize.Height));
                    }
                }
            }
        }

        private void LoadLocation()
        {
            // StartPosition is set to Manual so the form uses the stored location instead of one
            // chosen by Windows Forms when it is shown.
            this._form.Location = this._settings.Location;
            this._form.StartPosition = FormStartPosition.Manual;

            // The location is corrected only on a single screen; with several screens the stored
            // point is applied unchanged.
            if (Env.ScreenManager.HasSingleScreen)
            {
                // Negative coordinates are first pulled to 0, so the top-left corner is visible
                // before the right and bottom edges are checked.
                this._form.Location = new Point(Math.Max(this._form.Location.X, 0), Math.Max(this._form.Location.Y, 0));
                Size size = CalcCompleteScreenSize();
                // The check uses the form's size at this moment, which is the size before LoadSize
                // runs. Example: screen width 1920, form at X 1800 with width 400 has right edge
                // 2200, so X becomes 1520.
                if (this._form.Bounds.Right > size.Width)
                {
                    this._form.Location = new Point(size.Width - this._form.Size.Width, this._form.Location.Y);
                }
                if (this._form.Bounds.Bottom > size.Height)
                {
                    this._form.Location = new Point(this._form.Location.X, size.Height - this._form.Size.Height);
                }
            }
        }

        /// <summary>
        /// Writes one "Control" element for each supported control, with attributes holding its
        /// state, and recurses into container children in tab order. A control that is not in the
        /// included list is skipped together with its whole subtree. For example, with a whitelist
        /// of only "textName", a text box inside an unlisted GroupBox is not written.
        /// </summary>
        private void SerializeControlDataToXml(Control control, XmlWriter writer)
        {
            // Check whether use included controls or all
            if (this._includedControls != null && !Array.Exists(this._includedControls, x => x == control.Name))
            {
                return;
            }

            // SplitContainer and UserControl appear in both lists: they get an element with values
            // where applicable, and their children are also walked.
            bool valuable = control is TextBox ||
                control is ComboBox ||
                control is CheckBox ||
                control is RadioButton ||
                control is DateTimePicker ||
                control is ListBox ||              
                control is CheckedListBox ||
                control is TreeView ||
                control is SplitContainer ||
                control is UserControl;
            // SplitterPanel and TabPage derive from Panel, so the panels of a split container and
            // the pages of a tab control are walked as containers.
            bool container = control is GroupBox ||
                control is TabControl ||
                control is Panel ||
                control is SplitContainer ||
                control is UserControl;

            // Unsupported controls, such as labels and buttons, produce no element, and their
            // children are not visited.
            if (valuable || container)
            {
                writer.WriteStartElement("Control");
                writer.WriteAttributeString("Name", control.Name);
                writer.WriteAttributeString("Type", control.GetType().Name);

                if (valuable)
                {
                    if (control is TextBox)
                    {
                        writer.WriteAttributeString("Text", control.Text);
                    }
                    else if (control is ComboBox)
                    {
                        ComboBox comboBox = (ComboBox)control;
                        // A DropDownList combo box can only show list items, so its index is
                        // stored. Editable styles store the free text instead.
                        if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                        {
                            writer.WriteAttributeString("SelectedIndex", comboBox.SelectedIndex.ToString());
                        }
                        else
                        {
                            writer.WriteAttributeString("Text", comboBox.Text);
                        }
                    }
                    else if (control is CheckBox)
                    {
                        writer.WriteAttributeString("Checked", ((CheckBox)control).Checked.ToString());
                    }
                    else if (control is RadioButton)
                    {
                        writer.WriteAttributeString("Checked", ((RadioButton)control).Checked.ToString());
                    }
                    else if (control is DateTimePicker)
                    {
                        DateTimePicker dateTimePicker = (DateTimePicker)control;
                        // The value is written with the current culture's default date format, and
                        // LoadData parses it with DateTime.TryParse under the current culture.
                        writer.WriteAttributeString("Value", dateTimePicker.Value.ToString());
                        // The Checked attribute is written only when the picker shows a checkbox;
                        // LoadData applies it under the same condition.
                        if (dateTimePicker.ShowCheckBox)
                        {
                            writer.WriteAttributeString("Checked", dateTimePicker.Checked.ToString());
                        }
                    }
                    else if (control is SplitContainer)
                    {
                        SplitContainer splitContainer = (SplitContainer)control;
                        writer.WriteAttributeString("Panel1Collapsed", splitContainer.Panel1Collapsed.ToString());
                        writer.WriteAttributeString("Panel2Collapsed", splitContainer.Panel2Collapsed.ToString());
                        writer.WriteAttributeString("SplitterDistance", splitContainer.SplitterDistance.ToString());
                        writer.WriteAttributeString("SplitterWidth", splitContainer.SplitterWidth.ToString());
                    }
                    else if (control is CheckedListBox)
                    {
                        // Assumption: ListBoxItem text unique for ListBox
                        CheckedListBox checkedListBox = (CheckedListBox)control;
                        for (int index = 0; index < checkedListBox.Items.Count; index++)
                        {
                            bool checkState = checkedListBox.GetItemChecked(index);
                            if (checkState)
                            {
                                string settingAccessName = this.GetListBoxItemSettingAccessName(checkedListBox, index);
                                writer.WriteAttributeString(settingAccessName, checkState.ToString());
                            }
                        }
                    }
                    else if (control is ListBox)
                    {
                        ListBox listBox = (ListBox)control;
                        // Single-selection list boxes store nothing; only multi-selection modes
                        // keep one attribute for each selected item.
                        if (listBox.SelectionMode == SelectionMode.MultiSimple ||
                            listBox.SelectionMode == SelectionMode.MultiExtended)
                        {
                            // Assumption: ListBoxItem text unique for ListBox
                            for (int index = 0; index < listBox.Items.Count; index++)
                            {
                                bool selected = listBox.GetSelected(index);
                                if (selected)
                                {
                                    string settingAccessName = this.GetListBoxItemSettingAccessName(listBox, index);
                                    writer.WriteAttributeString(settingAccessName, selected.ToString());
                                }
                            }
                        }
                    }
                    else if (control is TreeView)
                    {
                        TreeView treeView = (TreeView)control;
                        // Only trees with checkboxes are stored, and only checked nodes. Attribute
                        // names come from a hash of each node's text path.
                        if (treeView.CheckBoxes)
                        {
                            List<TreeNode> nodes = this.GetAllTreeNodes(treeView.Nodes);
                            foreach (TreeNode node in nodes)
                            {
                                if (node.Checked)
                                {
                                    string settingAccessName = this.GetTreeNodeSettingAccessName(node);
                                    writer.WriteAttributeString(settingAccessName, node.Checked.ToString());
                                }
                            }
                        }
                    }
                }
                // Children are written inside the parent's element, so the XML nests the same way
                // as the control tree.
                if (container && control.HasChildren)
                {
                    Control[] controlArray = this.OrderControlsByTabIndex(control.Controls);
                    foreach (Control child in controlArray)
                    {
                        this.SerializeControlDataToXml(child, writer);
                    }
                }

                // Closes the element even for containers without children, which keeps the XML
                // well formed.
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Flattens the tree in pre-order, so each parent comes before its descendants. Example: A
        /// with children B and C gives A, B, C. An empty collection gives an empty list.
        /// </summary>
        private List<TreeNode> GetAllTreeNodes(TreeNodeCollection nodes)
        {
            List<TreeNode> result = new List<TreeNode>();
            foreach (TreeNode node in nodes)
            {
                result.Add(node);
                if (node.Nodes.Count > 0)
                {
                    result.AddRange(GetAllTreeNodes(node.Nodes));
                }
            }
            return result;
        }

        /// <summary>
        /// The name is "NodeChecked" followed by the string hash code of the node's text
        /// concatenated from the node up to the root, with no separator. Example: node "B" under
        /// root "A" hashes the string "BA". Save and load must compute the same name for a node to
        /// be restored.
        /// </summary>
        private string GetTreeNodeSettingAccessName(TreeNode node)
        {
            StringBuilder idBuilder = new StringBuilder();
            idBuilder.Append("NodeChecked");
            StringBuilder pathBuilder = new StringBuilder();
            // Note: build from current node-to-root, and root.Path is empty
            for (TreeNode current = node; current != null; current = current.Parent)
            {
                pathBuilder.Append(current.Text);
            }
            idBuilder.Append(pathBuilder.ToString().GetHashCode());

            return idBuilder.ToString();
        }

        /// <summary>
        /// The name is a prefix chosen by the list type, then the item index, then the hash code of
        /// the item's display text. Example: item 2 "Red" in a CheckedListBox gives "ItemCheck2"
        /// followed by the digits of the hash. A null item gets no hash part. A stored entry
        /// matches on load only if both the position and the text are the same.
        /// </summary>
        private string GetListBoxItemSettingAccessName(ListBox listBox, int index)
        {
            StringBuilder idBuilder = new StringBuilder();

            // Checked lists and selection lists use different prefixes, so their attribute names
            // cannot be confused.
            if (listBox is CheckedListBox)
            {
                idBuilder.Append("ItemCheck");
            }
            else
            {
                idBuilder.Append("ItemSelected");
            }
            idBuilder.Append(index);

            object listBoxItemObject = listBox.Items[index];
            if (listBoxItemObject != null)
            {
                idBuilder.Append(listBox.GetItemText(listBoxItemObject).GetHashCode());
            }

            return idBuilder.ToString();
        }

        /// <summary>
        /// Layout is suspended so that the location and size changes are applied together.
        /// </summary>
        private void LoadForm()
        {
            this._form.SuspendLayout();
            // For a maximized window only the state is restored. The stored location and size are
            // kept for the normal bounds but are not applied here.
            if (this._settings.Maximized)
            {
                this._form.WindowState = FormWindowState.Maximized;
            }
            else
            {
                // Location runs before size, so its edge correction measures the form at its
                // current size.
                this.LoadLocation();
                this.LoadSize();
            }
            this._form.ResumeLayout();
        }

        /// <summary>
        /// Reads the XML in document order and treats every "Control" element, at any depth, as a
        /// flat entry. Each entry is matched by name with FindControl anywhere in the form, and its
        /// attributes are applied according to the type of the control found. Elements whose
        /// control no longer exists are ignored, and missing or unparsable attributes leave the
        /// control unchanged.
        /// </summary>
        private void LoadData()
        {
            string xml = this._settings.Data;
            if (!string.IsNullOrEmpty(xml))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    while (!reader.EOF)
                    {
                        // The inner loop ends only at EOF, so once it breaks, the outer loop ends
                        // as well.
                        reader.ReadToFollowing("Controls");
                        bool moveRead = true;
                        while (true)
                        {
                            // moveRead is false only right after a skip. The skip has already
                            // positioned the reader on the next sibling "Control", and reading
                            // forward again would pass over that sibling.
                            if (moveRead)
                            {
                                reader.ReadToFollowing("Control");
                            }
                            if (reader.EOF)
                            {
                                break;
                            }

                            string controlName = reader.GetAttribute("Name");

                            // Check whether use included controls or all
                            if (this._includedControls != null && !Array.Exists(this._includedControls, x => x == controlName))
                            {
                                // ReadToNextSibling skips the excluded element and its nested
                                // elements, matching how saving leaves out the subtree of an
                                // excluded control.
                                reader.ReadToNextSibling("Control");
                                moveRead = false;
                                continue;
                            }
                            // The search starts at the form's top level each time, so the nesting
                            // recorded in the XML plays no part in matching; the first control
                            // found depth-first with that name is used.
                            Control foundControl = this.FindControl(controlName, this._form.Controls);

                            if (foundControl != null)
                            {
                                if (foundControl is TextBox)
                                {
                                    foundControl.Text = reader.GetAttribute("Text");
                                }
                                else if (foundControl is ComboBox)
                                {
                                    ComboBox comboBox = foundControl as ComboBox;
                                    if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
                                    {
                                        int selectedIndex;
                                        // The stored index is applied only if it parses and lies
                                        // within the current items. Example: with 3 items, index 2
                                        // is selected and 5 is ignored.
                                        if (int.TryParse(reader.GetAttribute("SelectedIndex"), out selectedIndex) &&
                                            comboBox.Items.Count > 0 && selectedIndex != -1 && selectedIndex <= comboBox.Items.Count - 1)
                                        {
                                            comboBox.SelectedIndex = selectedIndex;
                                        }
                                    }
                                    else
                                    {
                                        comboBox.Text = reader.GetAttribute("Text");
                                    }
                                }
                                else if (foundControl is CheckBox)
                                {
                                    bool isChecked;
                                    if (bool.TryParse(reader.GetAttribute("Checked"), out isChecked))
                                        ((CheckBox)foundControl).Checked = isChecked;
                                }
                                else if (foundControl is RadioButton)
                                {
                                    bool isChecked;
                                    if (bool.TryParse(reader.GetAttribute("Checked"), out isChecked))
                                        ((RadioButton)foundControl).Checked = isChecked;
                                }
                                else if (foundControl is DateTimePicker)
                                {
                                    DateTimePicker dateTimePicker = (DateTimePicker)foundControl;
                                    DateTime dateTime;
                                    if (DateTime.TryParse(reader.GetAttribute("Value"), out dateTime))
                                    {
                                        dateTimePicker.Value = dateTime;
                                    }
                                    bool isChecked;
                                    if (dateTimePicker.ShowCheckBox && bool.TryParse(reader.GetAttribute("Checked"), out isChecked))
                                        dateTimePicker.Checked = isChecked;
                                }
                                else if (foundControl is SplitContainer)
                                {
                                    SplitContainer splitContainer = (SplitContainer)foundControl;
                                    bool panel1Collapsed;
                                    if (bool.TryParse(reader.GetAttribute("Panel1Collapsed"), out panel1Collapsed))
                                        splitContainer.Panel1Collapsed = panel1Collapsed;
                                    bool panel2Collapsed;
                                    if (bool.TryParse(reader.GetAttribute("Panel2Collapsed"), out panel2Collapsed))
                                        splitContainer.Panel2Collapsed = panel2Collapsed;
                                    // The collapse flags are applied first, then the splitter
                                    // distance and width, each only if it parses.
                                    int splitterDistance;
                                    if (int.TryParse(reader.GetAttribute("SplitterDistance"), out splitterDistance))
                                        splitContainer.SplitterDistance = splitterDistance;
                                    int splitterWidth;
                                    if (int.TryParse(reader.GetAttribute("SplitterWidth"), out splitterWidth))
                                        splitContainer.SplitterWidth = splitterWidth;
                                }
                                else if (foundControl is CheckedListBox)
                                {
                                    // Assumption: ListBoxItem text unique for ListBox
                                    CheckedListBox checkedListBox = (CheckedListBox)foundControl;
                                    for (int index = 0; index < checkedListBox.Items.Count; index++)
                                    {
                                        // The name is recomputed from the current item, so it
                                        // finds a stored value only when both the index and the
                                        // text match the saved item.
                                        string settingAccessName = GetListBoxItemSettingAccessName(checkedListBox, index);
                                        bool checkState = false;
                                        if (bool.TryParse(reader.GetAttribute(settingAccessName), out checkState))
                                        {
                                            checkedListBox.SetItemChecked(index, checkState);
                                        }
                                    }
                                }
                                else if (foundControl is ListBox)
                                {
                                    ListBox listBox = (ListBox)foundControl;
                                    if (listBox.SelectionMode == SelectionMode.MultiSimple ||
                                        listBox.SelectionMode == SelectionMode.MultiExtended)
                                    {
                                        // Assumption: ListBoxItem text unique for ListBox
                                        for (int index = 0; index < listBox.Items.Count; index++)
                                        {
                                            string settingAccessName = GetListBoxItemSettingAccessName(listBox, index);
                                            bool selected = false;
                                            if (bool.TryParse(reader.GetAttribute(settingAccessName), out selected))
                                            {
                                                listBox.SetSelected(index, selected);
                                            }
                                        }
                                    }
                                }
                                else if (foundControl is TreeView)
                                {
                                    TreeView treeView = (TreeView)foundControl;
                                    if (treeView.CheckBoxes)
                                    {
                                        List<TreeNode> nodes = this.GetAllTreeNodes(treeView.Nodes);
                                        foreach (TreeNode node in nodes)
                                        {
                                            string settingAccessName = this.GetTreeNodeSettingAccessName(node);
                                            bool isChecked = false;
                                            if (bool.TryParse(reader.GetAttribute(settingAccessName), out isChecked))
                                            {
                                                node.Checked = isChecked;
                                            }
                                        }
                                    }
                                }
                            }

                            // Resets to normal forward reading for the next element after a
                            // processed or unknown control.
                            moveRead = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the Book list exists, then passes it to RequestBook handlers. With no
        /// subscriber nothing is applied, and the list stays as loaded.
        /// </summary>
        private void LoadBook()
        {
            if (_settings.Book == null)
            {
                _settings.Book = new List<BookSettingsEntry>();
            }

            // The query wraps the same list held in _settings, so whatever handlers do to it is
            // stored in the settings.
            OnRequestBook(new EventArgsT<BookSettingsQuery>(new BookSettingsQuery(_settings.Book)));
        }

        /// <summary>
        /// Builds the whole form's data as one XML string under a root "Controls" element.
        /// Top-level controls are written in tab order.
        /// </summary>
        private void SaveData()
        {
            StringBuilder builder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(builder))
            {
                writer.WriteStartElement("Controls");
                if (this._form.HasChildren)
                {
                    Control[] controlArray = this.OrderControlsByTabIndex(this._form.Controls);
                    foreach (Control control in controlArray)
                    {
                        this.SerializeControlDataToXml(control, writer);
                    }
                }
                writer.WriteEndElement();
                // Flushes before the builder is read, so the builder holds the full XML text when
                // it is assigned to _settings.Data.
                writer.Flush();
            }
            // The result replaces the stored Data string completely; controls not written this
            // time are not kept from earlier saves.
            this._settings.Data = builder.ToString();
        }

        /// <summary>
        /// The Maximized flag is always updated. Location and size are taken only in the normal
        /// state, so minimizing or maximizing leaves the last normal bounds stored for LoadForm.
        /// </summary>
        private void SaveForm()
        {
            this._settings.Maximized = this._form.WindowState == FormWindowState.Maximized;

            if (!this._settings.Maximized && this._form.WindowState != FormWindowState.Minimized)
            {
                this._settings.Location = this._form.Location;
                // A zero or negative size is never stored, which matches the check in LoadSize.
                if (this._form.Size.Width > 0 && this._form.Size.Height > 0)
                {
                    this._settings.Size = this._form.Size;
                }
            }
        }

        /// <summary>
        /// As in LoadBook, the list is created first so RespondBook handlers always get a list they
        /// can fill before _settings.Save() persists it.
        /// </summary>
        private void SaveBook()
        {
            if (_settings.Book == null)
            {
                _settings.Book = new List<BookSettingsEntry>();
            }

            OnRespondBook(new EventArgsT<BookSettingsQuery>(new BookSettingsQuery(_settings.Book)));
        }

        /// <summary>
        /// Virtual so that a subclass can add to or replace how the event is raised; it is raised
        /// only when a handler is attached.
        /// </summary>
        protected virtual void OnRequestBook(EventArgsT<BookSettingsQuery> args)
        {
            if (RequestBook != null)
            {
                RequestBook(this, args);
            }
        }

        protected virtual void OnRespondBook(EventArgsT<BookSettingsQuery> args)
        {
            if (RespondBook != null)
            {
                RespondBook(this, args);
            }
        }

        /// <summary>
        /// Adds the widths and the heights of all screens. Example: two 1920x1080 screens give
        /// 3840x2160; with a single screen the result is that screen's size.
        /// </summary>
        private Size CalcCompleteScreenSize()
        {
            Size size = Size.Empty;
            foreach (Screen screen in System.Windows.Forms.Screen.AllScreens)
            {
                size.Width += screen.Bounds.Width;
                size.Height += screen.Bounds.Height;
            }
            return size;
        }

        /// <summary>
        /// Copies the collection into an array and sorts it by TabIndex, so the XML follows tab
        /// order. Array.Sort is not stable, so controls with the same TabIndex have no fixed
        /// relative order.
        /// </summary>
        private Control[] OrderControlsByTabIndex(Control.ControlCollection collection)
        {
            Control[] controls = new Control[collection.Count];
            for (int i = 0; i < collection.Count; i++)
            {
                controls[i] = collection[i];
            }

            Array.Sort(controls, (control1, control2) =>
            {
                return (control1.TabIndex.CompareTo(control2.TabIndex));
            });

            return controls;
        }

        /// <summary>
        /// Depth-first search by name. A control is checked before its children and its later
        /// siblings, and the first match is returned. The result is null when nothing matches.
        /// </summary>
        private Control FindControl(string controlName, Control.ControlCollection collection)
        {
            foreach (Control control in collection)
            {
                if (control.Name == controlName)
                {
                    return control;
                }
                else
                {
                    if (control.HasChildren)
                    {
                        Control foundControl = this.FindControl(controlName, control.Controls);
                        if (foundControl != null)
                        {
                            return foundControl;
                        }
                    }
                }
            }
            return null;
        }
    }
}
