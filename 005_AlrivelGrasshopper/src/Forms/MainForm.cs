/*
 * Main window of a resource editor: the user opens project, project-container or .resx files,
 * browses them in a navigation tree, and edits strings in a grid. AddNewFiles reads a file into a
 * dictionary of groups. CreateNavigationTreeStructure turns that into tree nodes whose Tag is a
 * ResourceInfo, and each leaf carries the handler that loads and saves its file. The selected node
 * is the shared state: GetCurrentSelectedHandler reads it for save, print, import, export and
 * translate. BeforeSelect asks to save the file being left, and AfterSelect clears the view and
 * calls LoadEnvironment to bind the grids. A background worker checks for updates at start-up, and
 * the toolbar search box filters the strings grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Alrivel.Grasshopper.Properties;
using Alrivel.Jade.Pebbles;
using Alrivel.Jade.Pebbles.Printing;
using Alrivel.Menhir.IO;
using Alrivel.Menhir.Log;
using System.Windows.Forms;
using System.Reflection;

namespace Alrivel.Grasshopper.Forms
{
    /// <summary>
    /// Defines the <see cref="MainForm" />
    /// </summary>
    public partial class MainForm : Jade.JadeForm, Menhir.Base.ILicenceExpirationWarning
    {
        #region Locals

        /// <summary>
        /// Defines the _firstSearchFieldEnter
        /// </summary>
        private bool _firstSearchFieldEnter = true;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainForm"/> class.
        /// </summary>
        public MainForm()
        {
            // Builds the designer controls first, because InitializeForm sets properties on them
            // and starts the update worker.
            this.InitializeComponent();
            this.InitializeForm();
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Gets the UpdateApplicationPath
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        string UpdateApplicationPath
        {
            // Computed again on every read: the folder of the entry assembly, then an Updater
            // subfolder, then Updater.exe. HasNewUpdates and newUpdatesAvailableStatusItem_Click
            // both check File.Exists on this path before starting it.
            get
            {
                return Menhir.IO.IOHelper.MultiPathCombine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Updater", "Updater.exe");
            }
        }

        /// <summary>
        /// The InitializeForm
        /// </summary>
        private void InitializeForm()
        {
            // Both message items and their drop-down button stay hidden until ShowLicenceWarning
            // or ShowNewUpdateAvailableWarning shows one of them, together with the button.
            this.newUpdatesAvailableStatusItem.Visible = false;
            this.expirationMessageStatusItem.Visible = false;
            this.messageDropDownButton.Visible = false;
            // The comment panel under the editor starts collapsed. stringsDataGrid_CellEnter opens
            // it only for rows whose Comment is not empty.
            this.editValueSplitContainer.Panel2Collapsed = true;
            // Placeholder text. searchStripBox_Leave compares against this same resource string to
            // tell the placeholder apart from a real query.
            this.searchStripBox.Text = Resources.ToolbarSearch;
            // Mono sizes a text box in a tool strip by its text; the minimum keeps its 150 px.
            this.searchStripBox.TextBox.MinimumSize = new Size(150, 0);
            // The banner starts hidden and stopped. Only the public StartAdvertising makes it
            // visible again.
            this.StopAdvertising();
            // Starts the update check once, at construction, on a worker thread. Its result
            // reaches checkForUpdatesWorker_RunWorkerCompleted, so the form never waits for the
            // updater process.
            this.checkForUpdatesWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The StopAdvertising
        /// </summary>
        public void StopAdvertising()
        {
            // Hides the banner before stopping it, so no blank banner area stays on screen.
            // upgradeLicenceToolStripMenuItem_Click calls this after a successful upgrade.
            this.webBanner.Visible = false;
            this.webBanner.Stop();
        }

        /// <summary>
        /// The StartAdvertising
        /// </summary>
        public void StartAdvertising()
        {
            try
            {
                // Clears the collection first, so that calling this again starts from no images
                // instead of adding to those already fetched.
                this.webBanner.WebImages.Clear();
                this.webBanner.FillWebImages(new Uri(@"http://www.vendor.example/go.php?request=advdef"));
                this.webBanner.Visible = true;
                // Sets the rotation interval to the same 60 seconds that the designer uses. Start
                // then begins cycling through the fetched images.
                this.webBanner.IntervalSeconds = 60;
                this.webBanner.Start();
            }
            catch (Exception exception)
            {
                // A failure at any step, such as the image fetch, is passed to
                // TraceLog.IgnoreException and not rethrown. The banner keeps whatever state it
                // had reached by then.
                TraceLog.IgnoreException(exception);
            }
        }

        /// <summary>
        /// The CleanView
        /// </summary>
        public void CleanView()
        {
            // Resets every content tab but leaves the navigation tree alone. It runs before each
            // load in LoadEnvironment and from resourceViewTree_AfterSelect and CleanUp.
            this.stringsDataGrid.ClearSelection();
            // Detaching the DataView lets the next LoadEnvironment bind a new view with fresh
            // sorting and no old row filter.
            this.stringsDataGrid.DataSource = null;
            this.stringsItemBox.Clear();
            this.editValueSplitContainer.Panel2Collapsed = true;

            // The list view items and the image list are cleared together, because LoadEnvironment
            // links item n to image n by index.
            this.imagesListView.Clear();
            this.imagesList.Images.Clear();
            this.imageViewBox.Image = null;

            this.formDataGrid.ClearSelection();
            this.formDataGrid.DataSource = null;

            this.othersDataGrid.ClearSelection();
            this.othersDataGrid.DataSource = null;
            
            this.problemDataGrid.ClearSelection();
            this.problemDataGrid.DataSource = null;
            // Removes the preview control or panel that LoadEnvironment placed here, so
            // fillPreviewControlCheck_CheckedChanged sees a count of zero until the next load.
            this.controlPreviewContent.Controls.Clear();
        }

        /// <summary>
        /// The CleanUp
        /// </summary>
        public void CleanUp()
        {
            // Full reset used before opening new files and by Close: CleanView plus removing every
            // tree node, so GetCurrentSelectedHandler then returns null.
            this.CleanView();
            this.resourceViewTree.Nodes.Clear();
            this.resourceViewTree.ContextMenuStrip = null;
            // The problems tab is hidden until a loaded resource reports problems again in
            // LoadEnvironment.
            this.contentTabControl.TabPages.Remove(this.problemPage);
        }

        /// <summary>
        /// The LoadNewFiles
        /// </summary>
        void LoadNewFiles()
        {
            // Open replaces the tree. The Add menu calls AddNewFiles(false) to append to it
            // instead.
            this.AddNewFiles(true);
        }

        /// <summary>
        /// The AddNewFiles
        /// </summary>
        void AddNewFiles(bool cleanUp)
        {
            // The filter is built from four description|pattern pairs. The first pair, which is
            // selected by default, lists every supported extension in one entry.
            this.openFileDialog.Filter = @"All supported Files|*.ghproj;*.csproj;*.vbproj;*.resx";
            this.openFileDialog.Filter += @"|Supported Project Files (*.ghproj,*.csproj,*.vbproj)|*.ghproj;*.csproj;*.vbproj";
            this.openFileDialog.Filter += @"|Supported Resource Files (*.resx)|*.resx";
            this.openFileDialog.Filter += @"|All Files (*.*)|*.*";
            var result = this.openFileDialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                var fileName = this.openFileDialog.FileName;
                // The reset runs only after the user picked a file. Cancelling the dialog leaves
                // the current tree and view in place.
                if (cleanUp)
                {
                    this.CleanUp();
                }
                
                Dictionary<string, List<string>> structure = null;

                // The type is taken from the chosen file name. Only the GhProject type goes
                // through a project object, whose LoadProject must run before
                // CreateNavigationTree.
                var resourceType = ResourceInfo.EvalResourceType(fileName);
                if (resourceType == ResourceType.GhProject)
                {
                    IProjectHandler project = new GhProject();
                    project.LoadProject(fileName);
                    structure = project.CreateNavigationTree(fileName);
                }

                // Only a Yes answer swaps in the base file. No and Cancel both keep the file the
                // user picked.
                if (ResourceInfo.HasLocalizedBaseFile(fileName))
                {
                    DialogResult dialogResult = MessageBox.Show(this, @"You are opening a localized resource file and not the default. Would you like to open the default instead?", @"Opening", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dialogResult == DialogResult.Yes)
                    {
                        fileName = ResourceInfo.GetLocalizedBaseFile(fileName);
                    }
                }

                // A handler built from the type may be null. CreateNavigationTreeStructure then
                // creates one handler per group or per file.
                var globalHandler = ResourceInfo.CreateHandler(resourceType);
                // A tree that the project already produced takes precedence. Otherwise the global
                // handler builds it from the (possibly swapped) file name.
                if (structure == null && globalHandler != null)
                {
                    structure = globalHandler.CreateNavigationTree(fileName);
                }

                // A null structure or an empty node list adds nothing to the tree.
                List<TreeNode> nodes = structure == null ? null : this.CreateNavigationTreeStructure(structure, globalHandler);
                if (nodes != null && nodes.Count != 0)
                {
                    foreach (TreeNode newNode in nodes)
                    {
                        var info = (ResourceInfo)newNode.Tag;
                        // All loose files share one "Single Resource Files" root. If one already
                        // exists, for example after opening a.resx and then adding b.resx, the new
                        // children move under it and newNode itself is dropped, so the tree never
                        // shows two such roots.
                        if (info.IsSingleRoot)
                        {
                            var anonymousRootNode = (from item in this.resourceViewTree.Nodes.Cast<TreeNode>() where (item.Tag is ResourceInfo) && (((ResourceInfo)item.Tag).IsSingleRoot) select item).FirstOrDefault();
                            if (anonymousRootNode != null)
                            {
                                // The query is turned into an array before AddRange, so the
                                // children are collected from newNode before they are added under
                                // the existing root.
                                anonymousRootNode.Nodes.AddRange((from TreeNode item in newNode.Nodes select item).ToArray());
                            }
                            else
                            {
                                this.resourceViewTree.Nodes.Add(newNode);
                            }
                        }
                        else
                        {
                            // Project and container groups are always added as new roots. Adding
                            // the same project twice therefore shows it twice.
                            this.resourceViewTree.Nodes.Add(newNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The CreateNavigationTreeStructure
        /// </summary>
        /// <param name="structure">The structure<see cref="Dictionary{String,List}"/></param>
        /// <param name="globalHandler">The globalHandler<see cref="ResourceHandlerBase"/></param>
        /// <returns>The <see cref="List{TreeNode}"/></returns>
        List<TreeNode> CreateNavigationTreeStructure(Dictionary<string, List<string>> structure, ResourceHandlerBase globalHandler)
        {
            // Uses the platform directory separator when the structure comes from file paths on
            // this system.
            return this.CreateNavigationTreeStructure(structure, globalHandler, Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The CreateNavigationTreeStructure
        /// </summary>
        /// <param name="structure">The structure<see cref="Dictionary{String,List}"/></param>
        /// <param name="globalHandler">The globalHandler<see cref="ResourceHandlerBase"/></param>
        /// <param name="separator">The separator<see cref="char"/></param>
        /// <returns>The <see cref="List{TreeNode}"/></returns>
        List<TreeNode> CreateNavigationTreeStructure(Dictionary<string, List<string>> structure, ResourceHandlerBase globalHandler, char separator)
        {
            // Produces one group node per dictionary entry. The key is either a container file
            // path or the marker "SingleResources".
            var result = new List<TreeNode>();

            foreach (var group in structure)
            {
                // A non-null global handler serves every group. Otherwise the handler comes from
                // the type of the group key, so each container file gets its own handler.
                var handler = globalHandler;
                if (handler == null)
                {
                    handler = ResourceInfo.CreateHandler(ResourceInfo.EvalResourceType(group.Key));
                }

                var singleGroup = group.Key == "SingleResources";
                // Assigning fields on default(ResourceInfo) works only because ResourceInfo is a
                // value type. Tag therefore stores a boxed copy, and later changes to info do not
                // reach the node.
                ResourceInfo info = default(ResourceInfo);
                // A group node gets no Handler, so GetCurrentSelectedHandler returns null while it
                // is selected, and Save, Export and the change check skip it.
                info.Type = ResourceType.None;
                string value = null;
                if (singleGroup)
                {
                    value = @"Single Resource Files";
                    // This flag is what AddNewFiles uses to merge roots and what
                    // saveAsProjectToolStripMenuItem_Click uses to list single files.
                    info.IsSingleRoot = true;
                }
                else
                {
                    // Shows the container file name without its extension, while File keeps the
                    // full path. The loop below uses that path to turn file paths into relative
                    // folder chains.
                    value = Path.GetFileNameWithoutExtension(group.Key);
                    info.File = group.Key;
                }
                var groupNode = new TreeNode(value);
                groupNode.ImageKey = @"cabinet.png";
                groupNode.SelectedImageKey = @"cabinet.png";
                groupNode.Tag = info;

                foreach (var fileName in group.Value)
                {
                    // Each file restarts at the group node's children and walks down through
                    // folder nodes as the loop below goes.
                    var origNodes = groupNode.Nodes;
                    string itemTitle = null;
                    if (!singleGroup)
                    {
                        var rootPath = Path.GetDirectoryName(info.File);
                        // Removes the container's directory from the file path, then splits on the
                        // separator without empty parts. With a container in /p and file
                        // /p/Res/Forms/Main.resx, the parts are Res, Forms and Main.resx.
                        var parts = fileName.Replace(rootPath, string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                        var pathBuffer = string.Empty;
                        // Every part except the last is a folder. In the example the loop visits
                        // Res and then Forms.
                        for (int i = 0; i < parts.Length - 1; i++)
                        {
                            var path = parts[i];
                            // The key grows with the path, "Res/" then "Res/Forms/", so each
                            // folder node's key holds its full relative path in hashed form.
                            pathBuffer += path + separator;
                            // The search covers only the current level (false means no deep
                            // search). Files in the same folder find the node made for the first
                            // one and reuse it.
                            var nodes = origNodes.Find(@"Group_" + pathBuffer.GetHashCode(), false);
                            if (nodes.Length == 0)
                            {
                                var folderNode = origNodes.Add(@"Group_" + pathBuffer.GetHashCode(), path);
                                folderNode.ImageKey = "folder2_blue.png";
                                folderNode.SelectedImageKey = "folder2_blue.png";
                                // Descends into the new folder, so the next part and finally the
                                // file node go beneath it.
                                origNodes = folderNode.Nodes;
                            }
                            else
                            {
                                origNodes = nodes[0].Nodes;
                            }
                        }
                        // The last part is the file name shown for the node, Main.resx in the
                        // example.
                        itemTitle = parts[parts.Length - 1];
                    }
                    else
                    {
                        // With no global handler, the first single file's type decides the
                        // handler. Later files in this group reuse the same instance, because
                        // handler is not reset inside the loop.
                        if (handler == null)
                        {
                            handler = ResourceInfo.CreateHandler(ResourceInfo.EvalResourceType(fileName));
                        }
                        itemTitle = Path.GetFileName(fileName);
                    }

                    var node = new TreeNode(itemTitle);
                    ResourceInfo node_info = default(ResourceInfo);
                    // Leaf nodes carry both File and Handler, and LoadEnvironment needs both to be
                    // non-null before it loads anything.
                    node_info.File = fileName;
                    node_info.Handler = handler;
                    node.Tag = node_info;
                    origNodes.Add(node);
                }
                result.Add(groupNode);
            }
            return result;
        }
        
        /// <summary>
        /// The CheckAndSaveChanges
        /// </summary>
        /// <returns>The <see cref="System.Boolean"/></returns>
        bool CheckAndSaveChanges(ResourceHandlerBase handler)
        {
            // Commits any cell still being edited, so HasChanges also sees the text currently in
            // the grid editor.
            this.stringsDataGrid.EndEdit();
            var success = true;
            // Returns true when the caller may go on (nothing changed, saved, or discarded) and
            // false when it must stop.
            if (handler.HasChanges())
            {
                success = false;

                // The default button is Cancel, so pressing Enter keeps the changes and aborts the
                // open, close, select or exit.
                var result = MessageBox.Show(this, @"Do you want to save your changes?", @"Save changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button3);
                if (result == DialogResult.Yes)
                {
                    // Yes can still return false when SaveChanges declines after its problems
                    // warning, so the caller aborts.
                    success = this.SaveChanges(handler);
                }
                else if (result == DialogResult.No)
                {
                    // No discards: the caller goes on, and the unsaved data is dropped when the
                    // view is cleared.
                    success = true;
                }
                else if (result == DialogResult.Cancel)
                {
                    success = false;
                }
            }
            return success;
        }

        /// <summary>
        /// The SaveChanges
        /// </summary>
        /// <returns>The <see cref="System.Boolean"/></returns>
        bool SaveChanges(ResourceHandlerBase handler)
        {
            this.stringsDataGrid.EndEdit();
            // With nothing changed there is nothing to write, and the save counts as successful.
            if (!handler.HasChanges())
            {
                return true;
            }
            // The warning appears only when the resource reported load problems and the setting
            // asks for it. Its default button is No.
            if (handler.HasProblems() && Settings.Default.SaveWarningOnProblems)
            {
                var result = MessageBox.Show(
                                    @"There were Problems on loading of the Resource. Saving can change there untouched entries. Do you want the save?",
                                    @"Problems", 
                                    MessageBoxButtons.YesNoCancel, 
                                    MessageBoxIcon.Exclamation, 
                                    MessageBoxDefaultButton.Button2);
                // No and Cancel both skip the save and return false, which makes
                // CheckAndSaveChanges abort the caller's action.
                if (result != DialogResult.Yes)
                {
                    return false;
                }
            }
            handler.SaveResource();
            return true;
        }
        
        /// <summary>
        /// The LoadEnvironment
        /// </summary>
        /// <param name="info">The info<see cref="ResourceInfo"/></param>
        void LoadEnvironment(ResourceInfo info)
        {
            this.CleanView();
            if (info.Handler != null && info.File != null)
            {
                // Must come before everything below, because the images, the four tables and
                // HasProblems all read what LoadResource filled into the handler.
                info.Handler.LoadResource(info.File);

                if (Settings.Default.ShowImageTab)
                {
                    // Image handlers are asked only when the image tab is enabled. Otherwise the
                    // image list stays empty from CleanView.
                    if (info.Handler is IImageResourcHandler)
                    {
                        IImageResourcHandler imageHandler = (IImageResourcHandler)info.Handler;
                        var enumerator = imageHandler.LoadedImages.GetEnumerator();
                        int i = 0;
                        while (enumerator.MoveNext())
                        {
                            // Image and list item are added in the same order, and the counter
                            // ties item i to image i. The item text is the key that
                            // imagesListView_SelectedIndexChanged later looks up in LoadedImages.
                            this.imagesList.Images.Add(enumerator.Current.Value);
                            this.imagesListView.Items.Add(enumerator.Current.Key, i++);
                        }
                    }
                }

                // Each grid gets a new DataView over the handler's table, sorted by Name. The grid
                // row index is therefore also the view index used in
                // stringsDataGrid_CellFormatting.
                this.stringsDataGrid.DataSource = new DataView(info.Handler.LoadedDataSet.StringData);
                ((DataView)this.stringsDataGrid.DataSource).Sort = @"Name";

                this.formDataGrid.DataSource = new DataView(info.Handler.LoadedDataSet.FormData);
                ((DataView)this.formDataGrid.DataSource).Sort = @"Name";

                this.othersDataGrid.DataSource = new DataView(info.Handler.LoadedDataSet.OtherData);
                ((DataView)this.othersDataGrid.DataSource).Sort = @"Name";

                this.problemDataGrid.DataSource = new DataView(info.Handler.LoadedDataSet.LoadProblemData);
                ((DataView)this.problemDataGrid.DataSource).Sort = @"Name";
                
                // The problems tab is removed when there are none and added back at the end of the
                // tab strip only if it is missing, so it never appears twice.
                if (!info.Handler.HasProblems())
                {
                    this.contentTabControl.TabPages.Remove(this.problemPage);
                }
                else
                {
                    if (!this.contentTabControl.TabPages.Contains(this.problemPage))
                    {
                        this.contentTabControl.TabPages.Add(this.problemPage);
                    }
                }
                
                // Needs Name and Comment columns in StringData. Name cannot be edited in the grid,
                // and the hidden Comment is shown instead in the info box by
                // stringsDataGrid_CellEnter.
                this.stringsDataGrid.Columns["Name"].ReadOnly = true;
                this.stringsDataGrid.Columns["Comment"].Visible = false;
                // Turns off the per-column auto-size, which overrides the grid-wide AllCells mode
                // from SetGridParameter, so the user can resize columns. AutoResizeColumns then
                // sizes them once.
                foreach (DataGridViewColumn column in this.stringsDataGrid.Columns)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
                if (Settings.Default.AutoSizeColumns)
                {
                    this.stringsDataGrid.AutoResizeColumns();
                }

                if (Settings.Default.ShowPreviewTab)
                {
                    if (info.Handler is IPreviewResourceHandler)
                    {
                        var handler = (IPreviewResourceHandler)info.Handler;
                        var control = handler.LoadControl(info.File);
                        if (control != null)
                        {
                            // A Form is a top-level window and cannot be added as a child control,
                            // so its child controls are moved into a plain panel of the same size.
                            if (control is Form)
                            {
                                var panel = new Panel();
                                panel.Size = control.Size;
                                if (this.fillPreviewControlCheck.Checked)
                                {
                                    panel.Dock = DockStyle.Fill;
                                }
                                // The children are copied into a list first, because adding a
                                // control to the panel takes it out of control.Controls, which
                                // would change that collection during the foreach.
                                var moveCollection = new List<Control>(control.Controls.Count);
                                foreach (Control item in control.Controls)
                                {
                                    moveCollection.Add(item);
                                }
                                panel.Controls.AddRange(moveCollection.ToArray());
                                control = panel;
                            }
                            // Applies the fill checkbox state to whatever was added, the panel or
                            // the control itself. fillPreviewControlCheck_CheckedChanged toggles
                            // the same Dock setting later.
                            if (this.fillPreviewControlCheck.Checked)
                            {
                                control.Dock = DockStyle.Fill;
                            }
                            this.controlPreviewContent.Controls.Add(control);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The GetCurrentSelectedHandler
        /// </summary>
        /// <returns>The <see cref="ResourceHandlerBase"/></returns>
        ResourceHandlerBase GetCurrentSelectedHandler()
        {
            // Null when nothing is selected, when the node has no ResourceInfo tag (folder nodes),
            // or when the tag holds no handler (group nodes).
            if(this.resourceViewTree.SelectedNode != null && this.resourceViewTree.SelectedNode.Tag is ResourceInfo)
            {
                return ((ResourceInfo)this.resourceViewTree.SelectedNode.Tag).Handler;
            }
            return null;
        }

        #endregion

        #region Eventhandler

        #region MenuAction

        /// <summary>
        /// The openToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var cleanup = true;
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    // Asks about unsaved changes in the currently selected file. Only when the
                    // user does not cancel does the open dialog appear.
                    cleanup = this.CheckAndSaveChanges(handler);
                }
                if (cleanup)
                {
                    this.LoadNewFiles();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The saveToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    // The result is not needed here. A declined save simply leaves the changes in
                    // memory.
                    this.SaveChanges(handler);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        #endregion

        #region DataGrid related

        /// <summary>
        /// The stringsDataGrid_CellEnter
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="DataGridViewCellEventArgs"/></param>
        private void stringsDataGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Copies the entered cell into the editor box. This triggers
                // stringsItemBox_TextChanged, which finds the values equal and writes nothing
                // back, so merely entering a cell does not mark the row as changed.
                this.stringsItemBox.Text = this.stringsDataGrid[e.ColumnIndex, e.RowIndex].Value.ToString();
                // Column 0 is treated as the Name column, so its text is shown read-only and it
                // cannot be sent for translation.
                this.stringsItemBox.ReadOnly = e.ColumnIndex == 0;
                this.translateButton.Enabled = e.ColumnIndex != 0;
                // The comment comes from the hidden Comment column of the same row, and an empty
                // comment keeps the info panel collapsed.
                this.infoBox.Text = this.stringsDataGrid["Comment", e.RowIndex].Value.ToString();
                this.editValueSplitContainer.Panel2Collapsed = this.infoBox.Text == string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The stringsItemBox_TextChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void stringsItemBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Writes the editor text back into the current cell. The designer also wires
                // infoBox.TextChanged here, which compares the same two values and so changes
                // nothing on its own.
                if (this.stringsDataGrid.CurrentCell != null)
                {
                    // Writes only on a real difference: a string cell whose text differs, or a
                    // DBNull cell with non-empty text. A DBNull cell and an empty box stay DBNull,
                    // so no row is marked changed without an edit.
                    if (((this.stringsDataGrid.CurrentCell.Value is string) && ((string)this.stringsDataGrid.CurrentCell.Value) != this.stringsItemBox.Text) ||
                        ((this.stringsDataGrid.CurrentCell.Value == DBNull.Value) && this.stringsItemBox.Text != string.Empty))
                    {
                        this.stringsDataGrid.CurrentCell.Value = this.stringsItemBox.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        #endregion

        #region ImageView realted

        /// <summary>
        /// The imagesListView_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void imagesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Multiple or empty selections leave the current preview image in place.
                if (this.imagesListView.SelectedItems.Count == 1)
                {
                    var imageHandler = this.GetCurrentSelectedHandler() as IImageResourcHandler;
                    if (imageHandler != null)
                    {
                        // Looks up the image by the item text, which LoadEnvironment set to the
                        // image's key.
                        this.imageViewBox.Image = imageHandler.LoadedImages[this.imagesListView.SelectedItems[0].Text];
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        #endregion

        #region Other methods

        /// <summary>
        /// The MainForm_Load
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Only the strings grid is editable; the other three grids stay read-only.
            SetGridParameter(this.stringsDataGrid, true);
            SetGridParameter(this.formDataGrid, false);
            SetGridParameter(this.othersDataGrid, false);
            SetGridParameter(this.problemDataGrid, false);
            
            // Tabs switched off in the settings are removed at start-up.
            // optionsToolStripMenuItem_Click adds them back when they are switched on later.
            if (!Settings.Default.ShowFormTab)
            {
                this.contentTabControl.TabPages.Remove(this.formPage);
            }
            if (!Settings.Default.ShowImageTab)
            {
                this.contentTabControl.TabPages.Remove(this.imagePage);
            }
            if (!Settings.Default.ShowOtherTab)
            {
                this.contentTabControl.TabPages.Remove(this.otherPage);
            }
            if (!Settings.Default.ShowPreviewTab)
            {
                this.contentTabControl.TabPages.Remove(this.controlPreviewPage);
            }
            // The problems tab always starts hidden, because no resource is loaded yet.
            this.contentTabControl.TabPages.Remove(this.problemPage);
        }

        /// <summary>
        /// The SetGridParameter
        /// </summary>
        /// <param name="grid">The grid<see cref="DataGridView"/></param>
        /// <param name="canModify">The canModify<see cref="bool"/></param>
        static void SetGridParameter(DataGridView grid, bool canModify)
        {
            // Read-only, full-row, multi-select settings are applied first, and an editable grid
            // then overrides three of them.
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.MultiSelect = true;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            if (canModify)
            {
                // An editable grid selects single cells, which stringsDataGrid_CellEnter and the
                // editor box depend on to edit one value at a time.
                grid.ReadOnly = false;
                grid.MultiSelect = false;
                grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            }
        }

        /// <summary>
        /// The aboutToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new AboutForm();
                dlg.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The optionsToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var result = new SettingsForm().ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    // Each optional tab is removed or re-added to match the new settings. A
                    // re-added tab goes to the end of the strip, so the tab order can change after
                    // several toggles.
                    if (!Settings.Default.ShowFormTab)
                    {
                        this.contentTabControl.TabPages.Remove(this.formPage);
                    }
                    else
                    {
                        if (!this.contentTabControl.TabPages.Contains(this.formPage))
                        {
                            this.contentTabControl.TabPages.Add(this.formPage);
                        }
                    }
                    if (!Settings.Default.ShowImageTab)
                    {
                        this.contentTabControl.TabPages.Remove(this.imagePage);
                    }
                    else
                    {
                        if (!this.contentTabControl.TabPages.Contains(this.imagePage))
                        {
                            this.contentTabControl.TabPages.Add(this.imagePage);
                        }
                    }
                    if (!Settings.Default.ShowOtherTab)
                    {
                        this.contentTabControl.TabPages.Remove(this.otherPage);
                    }
                    else
                    {
                        if (!this.contentTabControl.TabPages.Contains(this.otherPage))
                        {
                            this.contentTabControl.TabPages.Add(this.otherPage);
                        }
                    }
                    if (!Settings.Default.ShowPreviewTab)
                    {
                        this.contentTabControl.TabPages.Remove(this.controlPreviewPage);
                    }
                    else
                    {
                        if (!this.contentTabControl.TabPages.Contains(this.controlPreviewPage))
                        {
                            this.contentTabControl.TabPages.Add(this.controlPreviewPage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The exitToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Close raises FormClosing, where unsaved changes can still be saved or the close
                // cancelled.
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
            finally
            {
                // Runs whether Close succeeded or threw, so the exit is requested in every case.
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// The printToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Prints the grid of the selected tab, titled with the window text. On the image
                // or preview tab nothing is printed.
                if (this.contentTabControl.SelectedTab == this.stringPage)
                {
                    new DataGridViewPrinter(this.stringsDataGrid, this.Text, false).Print();
                }
                else if (this.contentTabControl.SelectedTab == this.formPage)
                {
                    new DataGridViewPrinter(this.formDataGrid, this.Text, false).Print();
                }
                else if (this.contentTabControl.SelectedTab == this.otherPage)
                {
                    new DataGridViewPrinter(this.othersDataGrid, this.Text, false).Print();
                }
                else if (this.contentTabControl.SelectedTab == this.problemPage)
                {
                    new DataGridViewPrinter(this.problemDataGrid, this.Text, false).Print();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The printPreviewToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same tab-to-grid mapping as printing, but shows the preview instead of sending
                // the pages to the printer.
                if (this.contentTabControl.SelectedTab == this.stringPage)
                {
                    new DataGridViewPrinter(this.stringsDataGrid, this.Text, false).PrintPreview();
                }
                else if (this.contentTabControl.SelectedTab == this.formPage)
                {
                    new DataGridViewPrinter(this.formDataGrid, this.Text, false).PrintPreview();
                }
                else if (this.contentTabControl.SelectedTab == this.otherPage)
                {
                    new DataGridViewPrinter(this.othersDataGrid, this.Text, false).PrintPreview();
                }
                else if (this.contentTabControl.SelectedTab == this.problemPage)
                {
                    new DataGridViewPrinter(this.problemDataGrid, this.Text, false).PrintPreview();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The closeToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var cleanup = true;
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    cleanup = this.CheckAndSaveChanges(handler);
                }

                if (cleanup)
                {
                    // Runs only after the change check did not cancel, so cancelling keeps the
                    // tree and the loaded file.
                    this.CleanUp();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The createNewLanguageToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void createNewLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The stringsDataGrid_CellFormatting
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="DataGridViewCellFormattingEventArgs"/></param>
        private void stringsDataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Null before any resource is loaded, and formatting then does nothing.
            var dv = this.stringsDataGrid.DataSource as DataView;
            if (dv != null)
            {
                // Ends the pending edit of the row view so that RowState shows an edit just made.
                // The row index works directly because the grid is bound to this view.
                dv[e.RowIndex].EndEdit();
                // Added or modified rows turn light blue. The highlight lasts until a new view
                // replaces this one, because nothing here resets the color.
                if (dv[e.RowIndex].Row.RowState != DataRowState.Unchanged)
                {
                    this.stringsDataGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.LightBlue;
                }
            }
        }

        /// <summary>
        /// The MainForm_FormClosing
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="FormClosingEventArgs"/></param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    // Cancels closing when the user picks Cancel or declines the save, so the
                    // window stays open with its changes.
                    e.Cancel = !this.CheckAndSaveChanges(handler);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The toCSVToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void toCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    this.saveFileDialog.Filter = @"Comma Separated Files (*.csv)|*.csv";
                    var result = this.saveFileDialog.ShowDialog(this);
                    if (result == DialogResult.OK)
                    {
                        this.stringsDataGrid.EndEdit();
                        // Exports a copy of the string table without the Comment column.
                        // AcceptChanges affects only the copy, so row states and change
                        // highlighting in the editor are kept.
                        var data = handler.LoadedDataSet.StringData.Copy();
                        data.Columns.Remove(@"Comment");
                        data.AcceptChanges();
                        // The writer is closed explicitly and also disposed by the using block
                        // when the writing throws.
                        using (var writer = new CsvWriter(this.saveFileDialog.FileName))
                        {
                            writer.WriteData(data);
                            writer.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

      /// <summary>
      /// The fromCSVToolStripMenuItem_Click
      /// </summary>
      /// <param name="sender">The sender<see cref="object"/></param>
      /// <param name="e">The e<see cref="EventArgs"/></param>
      private void fromCSVToolStripMenuItem_Click(object sender, EventArgs e)
      {
         try
         {
            var handler = this.GetCurrentSelectedHandler();
            if (handler != null)
            {
               this.openFileDialog.Filter = @"Comma Separated Files (*.csv)|*.csv";
               DialogResult result = this.openFileDialog.ShowDialog(this);
               if (result == DialogResult.OK)
               {
                  // CSV import overwrites values in the current file only. Rows are matched by
                  // name, and any throw below goes to the error dialog without changing anything.
                  DataTable data = null;
                  using (var reader = new CsvReader(this.openFileDialog.FileName))
                  {
                     data = reader.ReadToStringTable();
                  }

                  //NOTE: Only override Tralsition Data
                  foreach (DataColumn column in handler.LoadedDataSet.StringData.Columns)
                  {
                     // The export leaves Comment out, so it is not asked for here.
                     if (column.ColumnName != @"Comment" && !data.Columns.Contains(column.ColumnName))
                     {
                        // Throws before any cell is written, so a CSV without a required language
                        // column changes nothing.
                        throw new Exception(@"CSV is inconsitent. Missing column " + column.ColumnName);
                     }
                  }

                  // The first CSV column becomes the key, so it must hold the names. A duplicate
                  // name makes setting the key throw, and no cell has been written by then.
                  data.PrimaryKey = new DataColumn[] { data.Columns[0] };
                  foreach (DataGridViewRow targetRow in this.stringsDataGrid.Rows)
                  {
                     // Editor rows with no matching CSV row are skipped. CSV rows with no matching
                     // editor row are never looked at.
                     var sourceRow = data.Rows.Find(targetRow.Cells[@"Name"].Value.ToString());
                     if (sourceRow == null)
                     {
                        continue;
                     }
                     foreach (DataGridViewColumn targetColumn in this.stringsDataGrid.Columns)
                     {
                        // Name and Comment are never overwritten. Columns found in the editor but
                        // not in the CSV keep their values.
                        if (targetColumn.Name != @"Name" && targetColumn.Name != @"Comment" && data.Columns.Contains(targetColumn.Name))
                        {
                           var newValue = sourceRow[targetColumn.Name].ToString();
                           // Assigns only values that differ, so rows whose text already matches
                           // the CSV stay unchanged and are not highlighted. A DBNull cell
                           // compared with an empty CSV value counts as different and receives the
                           // empty string.
                           if (!this.stringsDataGrid[targetColumn.Index, targetRow.Index].Value.Equals(newValue))
                           {
                              this.stringsDataGrid[targetColumn.Index, targetRow.Index].Value = newValue;
                           }
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            ExceptionForm.ShowDialog(ex);
         }
      }

      /// <summary>
        /// The translateButton_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void translateButton_Click(object sender, EventArgs e)
        {
            var handler = this.GetCurrentSelectedHandler();
            if (handler != null && this.stringsDataGrid.CurrentRow != null)
            {
                // The text to translate comes from the Default column of the current row, whatever
                // cell is selected.
                var defaultText = this.stringsDataGrid[@"Default", this.stringsDataGrid.CurrentRow.Index].Value.ToString();
                CultureInfo targetCulture = null;
                // Reads the ResLanguage property of the table column at the grid column's index,
                // which assumes both column lists are in the same order.
                var culture = handler.LoadedDataSet.StringData.Columns[this.stringsDataGrid.CurrentCell.ColumnIndex].ExtendedProperties["ResLanguage"];
                if (culture != null)
                {
                    try
                    {
                        // A culture name the runtime does not accept leaves targetCulture null,
                        // and the dialog is opened without a target culture.
                        targetCulture = new CultureInfo(culture.ToString());
                    }
                    catch { }
                }

                var dlg = new TranslationServiceForm(defaultText, targetCulture);
                var dlgResult = dlg.ShowDialog(this);
                // The result goes only into an editable editor box. The box's TextChanged then
                // writes it into the current cell, so a read-only Name cell is never overwritten.
                if (dlgResult == DialogResult.OK && !string.IsNullOrEmpty(dlg.TranslatedText) && this.stringsItemBox.Enabled && !this.stringsItemBox.ReadOnly)
                {
                    this.stringsItemBox.Text = dlg.TranslatedText;
                }
            }
        }

        /// <summary>
        /// The saveAsProjectToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void saveAsProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                this.saveFileDialog.Filter = @"Grasshopper Project (*.ghproj)|*.ghproj";
                var result = this.saveFileDialog.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    var project = new GhProject();
                    // Only root nodes are examined. Folder nodes have no Tag, and the null checks
                    // skip them.
                    foreach (TreeNode node in this.resourceViewTree.Nodes)
                    {
                        if (node.Tag != null)
                        {
                            var info = (ResourceInfo)node.Tag;
                            if (info.IsSingleRoot)
                            {
                                // Each child of the single-files root adds its full path to the
                                // project's single file list.
                                foreach (TreeNode subNode in node.Nodes)
                                {
                                    if (subNode.Tag != null)
                                    {
                                        var subInfo = (ResourceInfo)subNode.Tag;
                                        project.SingleFileList.Add(subInfo.File);
                                    }
                                }
                            }
                            else if (info.IsProjectRoot)
                            {
                                // Project roots are saved by their container file path, which
                                // keeps the project compact.
                                project.ContainerFileList.Add(info.File);
                            }
                        }
                    }
                    project.SaveProject(this.saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The SetSearchFilter
        /// </summary>
        /// <param name="text">The text<see cref="string"/></param>
        public void SetSearchFilter(string text)
        {
            var dv = this.stringsDataGrid.DataSource as DataView;
            if (dv != null)
            {
                // Filters only the strings grid. Other grids are not affected.
                dv.RowFilter = this.CreateFilter(text, dv);
            }
        }

        /// <summary>
        /// The CreateFilter
        /// </summary>
        /// <param name="text">The text<see cref="string"/></param>
        /// <param name="view">The view<see cref="DataView"/></param>
        /// <returns>The <see cref="string"/></returns>
        public string CreateFilter(string text, DataView view)
        {
            var result = string.Empty;
            // Single quotes are doubled first so the text stays inside the quoted literal. For
            // example, O'Neil becomes O''Neil.
            var escapedText = (text ?? string.Empty).Replace("'", "''");
            // Wildcards are bracketed after quoting for the like clauses only. For example, 50%
            // becomes 50[%], giving [Name] like '%50[%]%', which matches a literal percent sign.
            var likeText = EscapeLikeValue(escapedText);

            // Builds one OR condition per column of the table, so a row matches when any column
            // contains or equals the text. Text "ab" on Name and Default gives "[Name] like '%ab%'
            // OR [Default] like '%ab%'". The brackets keep culture column names such as
            // "German (Switzerland)" whole.
            foreach (DataColumn column in view.Table.Columns)
            {
                if (result != string.Empty)
                {
                    result += @" OR ";
                }
                if (column.DataType.Equals(typeof(string)) || column.DataType.Equals(typeof(Guid)))
                {
                    result += string.Format(@"[{0}] like '%{1}%'", column.ColumnName, likeText);
                }
                else if (column.DataType.Equals(typeof(DateTime)))
                {
                    // Non-text columns use equality against the quoted text, so they match only
                    // when the whole text converts to that exact value.
                    result += string.Format(@"[{0}] = '{1}'", column.ColumnName, escapedText);
                }
                else
                {
                    result += string.Format(@"[{0}] = '{1}'", column.ColumnName, escapedText);
                }
            }

            // A table with no columns gives an empty filter, which DataView treats as no filter.
            return result;
        }

        /// <summary>
        /// Escapes the wildcard characters of a like filter value
        /// </summary>
        /// <param name="value">The value<see cref="string"/></param>
        /// <returns>The <see cref="string"/></returns>
        static string EscapeLikeValue(string value)
        {
            var builder = new StringBuilder(value.Length);
            foreach (var character in value)
            {
                // These four characters are special in a DataView like pattern, and wrapping one
                // in brackets makes it literal. For example, a*b becomes a[*]b and [x] becomes
                // [[]x[]].
                if (character == '*' || character == '%' || character == '[' || character == ']')
                {
                    builder.Append('[').Append(character).Append(']');
                }
                else
                {
                    builder.Append(character);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The RemoveSearchFilter
        /// </summary>
        public void RemoveSearchFilter()
        {
            var dv = this.stringsDataGrid.DataSource as DataView;
            if (dv != null)
            {
                // An empty RowFilter shows every row again.
                dv.RowFilter = string.Empty;
            }
        }

        /// <summary>
        /// The searchStripBox_Enter
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void searchStripBox_Enter(object sender, EventArgs e)
        {
            try
            {
                // The placeholder is cleared only while no key has been pressed in the box. After
                // typing, focusing the box again keeps the query.
                if (this._firstSearchFieldEnter)
                {
                    this.searchStripBox.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The searchStripBox_Leave
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void searchStripBox_Leave(object sender, EventArgs e)
        {
            try
            {
                // A query that is empty after trimming, or equal to the placeholder, restores the
                // placeholder and removes the filter. Any other text is applied when focus leaves
                // the box.
                this.searchStripBox.Text = this.searchStripBox.Text.Trim();
                if (this.searchStripBox.Text != string.Empty && this.searchStripBox.Text != Resources.ToolbarSearch)
                {
                    this.SetSearchFilter(this.searchStripBox.Text);
                }
                else
                {
                    this.searchStripBox.Text = Resources.ToolbarSearch;
                    this.RemoveSearchFilter();
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The searchStripBox_KeyDown
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="KeyEventArgs"/></param>
        private void searchStripBox_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Any key press marks the box as used, so searchStripBox_Enter no longer clears
                // it.
                this._firstSearchFieldEnter = false;
                // Return applies the filter right away. An empty query restores the placeholder
                // and shows all rows.
                if (e.KeyCode == Keys.Return)
                {
                    this.searchStripBox.Text = this.searchStripBox.Text.Trim();
                    if (this.searchStripBox.Text != string.Empty)
                    {
                        this.SetSearchFilter(this.searchStripBox.Text);
                    }
                    else
                    {
                        this.searchStripBox.Text = Resources.ToolbarSearch;
                        this.RemoveSearchFilter();
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The contentTabControl_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void contentTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The search box appears only on the strings tab, because the filter applies only to
            // the strings grid.
            this.searchStripBox.Visible = this.contentTabControl.SelectedTab == this.stringPage;
        }

        /// <summary>
        /// The resourceViewTree_BeforeSelect
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="TreeViewCancelEventArgs"/></param>
        private void resourceViewTree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    // Runs before the selection moves. The handler is still that of the file being
                    // left, and cancelling keeps that node selected along with its unsaved edits.
                    e.Cancel = !this.CheckAndSaveChanges(handler);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The resourceViewTree_AfterSelect
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="TreeViewEventArgs"/></param>
        private void resourceViewTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                this.CleanView();
                // Nodes without a Tag, such as folders, only clear the view. Group and single-root
                // nodes load only when their ResourceInfo says they are a resource.
                if (e.Node.Tag != null)
                {
                    var info = (ResourceInfo)e.Node.Tag;
                    if (info.IsResource)
                    {
                        this.LoadEnvironment(info);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The resourceViewTree_NodeMouseClick
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="TreeNodeMouseClickEventArgs"/></param>
        private void resourceViewTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // A right click selects the clicked node, so BeforeSelect and AfterSelect run
                    // as for a left click.
                    this.resourceViewTree.SelectedNode = e.Node;
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The fillPreviewControlCheck_CheckedChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void fillPreviewControlCheck_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Acts only when exactly one preview control exists, which is the single control
                // LoadEnvironment adds.
                if (this.controlPreviewContent.Controls.Count == 1)
                {
                    if (this.fillPreviewControlCheck.Checked)
                    {
                        this.controlPreviewContent.Controls[0].Dock = DockStyle.Fill;
                    }
                    else
                    {
                        this.controlPreviewContent.Controls[0].Dock = DockStyle.None;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The addToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var cleanup = true;
                var handler = this.GetCurrentSelectedHandler();
                if (handler != null)
                {
                    cleanup = this.CheckAndSaveChanges(handler);
                }
                if (cleanup)
                {
                    // Same change check as Open, but false keeps the current tree and appends the
                    // new files to it.
                    this.AddNewFiles(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The sendFeedbackToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                new FeedbackForm().ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The manualToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void manualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The manual is expected next to the entry assembly. A missing file or failed
                // start ends in the error dialog.
                var filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), @"Manual.pdf");
                Alrivel.Menhir.Utils.ProcessManager.Start(filePath);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        /// <summary>
        /// The visitWebsiteToolStripMenuItem_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void visitWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Alrivel.Menhir.Utils.ProcessManager.Start(@"http://www.vendor.example/go.php?product=grasshopper");
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void upgradeLicenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The banner stops only when the upgrade call reports success.
                if (Program.UpgradeLicence()) StopAdvertising();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        public void ShowLicenceWarning(TimeSpan delta)
        {
            this.expirationMessageStatusItem.Visible = true;
            // Whole days are shown, truncated toward zero: 3.9 days reads 3 and 0.5 days reads 0.
            this.expirationMessageStatusItem.Text = string.Format("Your licence will expire in {0} days.", (int)delta.TotalDays);
            this.messageDropDownButton.Visible = true;
        }
        
        public void ShowNewUpdateAvailableWarning()
        {
            this.newUpdatesAvailableStatusItem.Visible = true;
            this.messageDropDownButton.Visible = true;
        }

        private bool HasNewUpdates()
        {
            // Returns false without running anything when the updater is not installed next to the
            // program.
            if (File.Exists(UpdateApplicationPath))
            {
                // Runs on the worker thread and blocks it until the updater exits. Exit code 2
                // counts as updates being available, and any other code does not.
                var process = Process.Start(UpdateApplicationPath, "-hasupdates -silent");
                process.WaitForExit();
                return process.ExitCode == 2;
            }
            return false;
        }

        private void checkForUpdatesWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Exceptions are ignored, and e.Result then stays null, which the completed
                // handler does not treat as true.
                e.Result = this.HasNewUpdates();
            }
            catch (Exception exception)
            {
                TraceLog.IgnoreException(exception);
            }
        }

        private void checkForUpdatesWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, where the warning may change the form's controls.
            if (e.Error == null && e.Result is true) this.ShowNewUpdateAvailableWarning();
        }

        private void newUpdatesAvailableStatusItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(UpdateApplicationPath))
                {
                    // Passes this process id to the updater and then closes the window.
                    // FormClosing may still ask to save or cancel the close.
                    Process.Start(UpdateApplicationPath, @"-waitpid:" + Process.GetCurrentProcess().Id);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowDialog(ex);
            }
        }

        private void expirationMessageStatusItem_Click(object sender, EventArgs e)
        {
        }

      #endregion

      #endregion

      #region Overrides

      /// <summary>
      /// The Dispose
      /// </summary>
      /// <param name="disposing">The disposing<see cref="bool"/></param>
      protected override void Dispose(bool disposing)
        {
            // The container holds the components created with it, such as both image lists and the
            // context menu, so disposing it disposes them too.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
