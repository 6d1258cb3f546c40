/*
 * Opens an MSBuild project file, lists its .resx embedded resources for navigation and records its
 * references and output assembly paths, while loading, saving, previewing and state queries on
 * resources are passed to an inner DotNetResourceHandler. CreateNavigationTree is the entry point:
 * it loads the project if needed, scans property and item groups, and assigns the collected
 * reference names and output paths to the inner handler, so those are set only after it has run.
 * CleanUp empties both collections together with the inner handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

using Alrivel.Menhir.Log;
using Alrivel.Grasshopper.Model;
using System.Xml.Schema;

using Microsoft.Build.BuildEngine;


namespace Alrivel.Grasshopper {
    public class DotNetProjectResourceHandler : ResourceHandlerBase, IProjectHandler, IPreviewResourceHandler, IImageResourcHandler {

        #region Fields

        #region _handler : DotNetResourceHandler

        /// <summary>
        /// Inner handler that receives every resource call made on this class.
        /// </summary>
        private DotNetResourceHandler _handler = new DotNetResourceHandler();

        #endregion _handler : DotNetResourceHandler
        #region _project : Project

        private Project _project;

        #endregion _project : Project
        #region _loadedNames : List<AssemblyName>

        /// <summary>
        /// Assembly names from the project's Reference items, appended on each scan.
        /// </summary>
        private List<AssemblyName> _loadedNames = new List<AssemblyName>();

        #endregion _loadedNames : List<AssemblyName>
        #region _outputAssemblies : List<String>

        /// <summary>
        /// Full paths of expected build outputs, one per OutputPath property, kept free of
        /// duplicates by the Contains check.
        /// </summary>
        private List<String> _outputAssemblies = new List<String>();

        #endregion _outputAssemblies : List<String>
        #endregion Fields

        #region Methods

        #region CleanUp

        /// <summary>
        /// _project is not reset here. CreateNavigationTree loads a project while _project is
        /// null or refers to a different file.
        /// </summary>
        public override void CleanUp() {
            base.CleanUp();

            // Clears the inner handler first, then the two lists that were assigned to it during
            // the last scan.
            _handler.CleanUp();
            _loadedNames.Clear();
            _outputAssemblies.Clear();
        }

        #endregion CleanUp
        #region LoadProject

        public void LoadProject(String projectFile) {
            // A fresh build engine is created per load, and missing imports are ignored so
            // projects whose imported targets files are absent still open.
            _project = new Project(new Engine());
            _project.Load(projectFile, ProjectLoadSettings.IgnoreMissingImports);
        }

        #endregion LoadProject
        #region SaveProject

        public void SaveProject(String projectFile) {
            // Projects are read-only here; any call throws.
            throw new NotSupportedException("Saving of .NET projects is not supported.");
        }

        #endregion SaveProject
        #region LoadResource

        public override void LoadResource(String resourceFile) {
            _handler.LoadResource(resourceFile);
        }

        #endregion LoadResource
        #region SaveResource

        public override void SaveResource() {
            _handler.SaveResource();
        }

        #endregion SaveResource
        #region CreateNavigationTree

        public override Dictionary<String, List<String>> CreateNavigationTree(String filepath) {
            Dictionary<String, List<String>> filesPerProject = new Dictionary<String, List<String>>();

            // The project is loaded on the first call and whenever a different file is passed.
            // Later calls for the same file reuse it; the result is keyed by the filepath passed in.
            if (_project == null || !String.Equals(_project.FullFileName, Path.GetFullPath(filepath), StringComparison.OrdinalIgnoreCase)) {
                this.LoadProject(filepath);
            }
            List<String> resources = LoadProjectResourceFiles();
            resources.Sort();
            // The result always holds exactly one entry, keyed by the path as given, not the
            // normalised path.
            filesPerProject[filepath] = resources;

            return filesPerProject;
        }

        private List<String> LoadProjectResourceFiles() {
            List<String> loadedResourceFiles = new List<String>();

            String projectPath = _project.FullFileName;
            projectPath = Path.GetDirectoryName(projectPath) + Path.DirectorySeparatorChar;

            // Extension and assembly name start empty and are overwritten as their properties are
            // met; the values in effect when an OutputPath property is read are the ones used for
            // that output path.
            String documentExtension = String.Empty;
            String fileName = String.Empty;

            foreach (BuildPropertyGroup propertyGroup in _project.PropertyGroups) {
                foreach (BuildProperty property in propertyGroup) {
                    if (property.Name == "OutputType") {
                        // The literal placeholder value is skipped. WinExe and Exe map to ".exe",
                        // every other type maps to ".dll".
                        if (property.Value != "$(TargetType)") {
                            documentExtension = (property.Value == "WinExe" || property.Value == "Exe") ? ".exe" : ".dll";
                        }
                    } else if (property.Name == "AssemblyName") {
                        // The literal default placeholder is ignored, leaving the project file
                        // name as fallback.
                        if (property.Value != "$(MSBuildProjectName)") {
                            fileName = property.Value;
                        }
                    } else if (property.Name == "OutputPath") {
                        if (property.Value != "$(OutputPath)\\") {
                            // Example: App.csproj in C:\p with no usable AssemblyName, OutputType
                            // WinExe seen earlier and OutputPath bin\Debug\ gives
                            // C:\p\bin\Debug\App.exe.
                            if (fileName == String.Empty) {
                                fileName = Path.GetFileNameWithoutExtension(_project.FullFileName);
                            }
                            String assembly = Path.Combine(Path.Combine(Path.GetDirectoryName(_project.FullFileName), property.Value.Replace('\\', Path.DirectorySeparatorChar)), fileName + documentExtension);
                            if (!_outputAssemblies.Contains(assembly)) { _outputAssemblies.Add(assembly); }
                        }
                    }
                }
            }

            foreach (BuildItemGroup group in _project.ItemGroups) {
                foreach (BuildItem item in group) {
                    if (item.Name == "EmbeddedResource") {
                        String[] document = item.Include.Split('.');
                        // Only names with exactly one dot ending in resx count: Form1.resx and
                        // Properties\Resources.resx are taken, Form1.de.resx is skipped; the
                        // extension check ignores case.
                        if (document.Length == 2 && document[1].ToLower() == "resx") {
                            loadedResourceFiles.Add(Path.Combine(projectPath, item.Include.Replace('\\', Path.DirectorySeparatorChar)));
                        }
                    } else if (item.Name == "Reference") {
                        // The Include text is parsed as an assembly display name, for example
                        // System.Xml or a full name with Version and PublicKeyToken.
                        _loadedNames.Add(new AssemblyName(item.Include));
                    }
                }
            }
            // Handed to the inner handler only after both groups are scanned.
            _handler.LoadedNames = _loadedNames;
            _handler.OutputAssemblies = _outputAssemblies;

            return loadedResourceFiles;
        }
        #endregion CreateNavigationTree

        #region IPreviewResourceHandler Members

        public Control LoadControl(String resourceFile) {
            return _handler.LoadControl(resourceFile);
        }

        #endregion
        #region IImageResourcHandler Member

        public Dictionary<String, Image> LoadedImages {
            get { return _handler.LoadedImages; }
        }

        #endregion

        #region HasChanges

        public override Boolean HasChanges() {
            return _handler.HasChanges();
        }

        #endregion HasChanges
        #region HasProblems

        public override Boolean HasProblems() {
            return _handler.HasProblems();
        }

        #endregion HasProblems

        #endregion Methods

        #region Properties
        #region LoadedDataSet

        public override ResourceDataSet LoadedDataSet {
            get { return _handler.LoadedDataSet; }
        }

        #endregion LoadedDataSet

        #endregion
    }
}
