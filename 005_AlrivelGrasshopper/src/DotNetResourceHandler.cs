/*
 * Loads a .NET .resx file and its culture-specific sibling files into a ResourceDataSet for
 * editing, writes edited strings back, and can create a matching Control from a built assembly as
 * a preview. LoadResource clears earlier state and reads the default file into string, form,
 * other-data and problem tables plus an image map. It then adds one string column per culture file
 * and accepts changes, so only later edits count. SaveResource merges modified string cells into
 * the cached ResXDataNode maps and rewrites every loaded file from them. The base class keeps one
 * registered MessageFilterSupresser per previewed control until CleanUp or SuppressUnRegistration
 * removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Alrivel.Grasshopper.Model;
using Alrivel.Jade.Pebbles.Utils;
using Alrivel.Menhir.Log;

namespace Alrivel.Grasshopper {
	public abstract class ResourceHandlerBase {
		public const string DefaultKey = "Default";

		/// <summary>
		/// One filter per control; the key is the control passed to SuppressRegistration.
		/// </summary>
		private readonly Dictionary<Control, MessageFilterSupresser> _controlMessageFilterSupressers =
			new Dictionary<Control, MessageFilterSupresser>();

		public abstract ResourceDataSet LoadedDataSet { get; }

		public abstract void LoadResource( string resourceFile );
		public abstract void SaveResource();
		public abstract bool HasChanges();
		public abstract bool HasProblems();
		public abstract Dictionary<string, List<string>> CreateNavigationTree( string filepath );

		public virtual void CleanUp() {
			// Every filter is unregistered before the map is cleared, so none stays registered
			// after CleanUp.
			foreach ( var suppress in _controlMessageFilterSupressers ) {
				suppress.Value.UnRegister();
			}

			_controlMessageFilterSupressers.Clear();
		}

		/// <summary>
		/// Filters all mouse and key messages except those also listed as non-client messages, with
		/// TabControl as the control type. Dictionary.Add throws if the same control is registered
		/// twice without unregistering in between.
		/// </summary>
		public virtual void SuppressRegistration( Control control ) {
			var messages = Menhir.Native.Win32Messages.AllMouseMessages();
			messages.AddRange( Menhir.Native.Win32Messages.AllKeyMessages() );
			var nonClientMessages = Menhir.Native.Win32Messages.AllNonClientMessages();
			foreach ( var message in nonClientMessages ) {
				if ( messages.Contains( message ) ) {
					messages.Remove( message );
				}
			}

			var controlTypes = new List<Type> {
                typeof(TabControl),
            };
			var messageSupress = new MessageFilterSupresser( control, messages, controlTypes );
			messageSupress.Register();

			_controlMessageFilterSupressers.Add( control, messageSupress );
		}

		public virtual void SuppressUnRegistration( Control control ) {
			// A control that was never registered is ignored.
			if ( _controlMessageFilterSupressers.ContainsKey( control ) ) {
				_controlMessageFilterSupressers[control].UnRegister();
				_controlMessageFilterSupressers.Remove( control );
			}
		}
	}

	public class DotNetResourceHandler : ResourceHandlerBase, IPreviewResourceHandler, IImageResourcHandler {

        /// <summary>
        /// Passed to ResXDataNode.GetValue so type names stored in the resx can be resolved.
        /// </summary>
        public List<System.Reflection.AssemblyName> LoadedNames { get; set; }
        /// <summary>
        /// Searched in list order by LoadControl; the first assembly that yields a control wins.
        /// </summary>
        public List<string> OutputAssemblies { get; set; }

		protected ResourceDataSet _resSet = new ResourceDataSet();

		/// <summary>
		/// Outer key is "Default" or the culture text taken from a file name; inner key is the
		/// resource name. _loadedFiles uses the same outer keys, which SaveResource relies on.
		/// </summary>
		private Dictionary<string, Dictionary<string, ResXDataNode>> _loadedNodes =
			new Dictionary<string, Dictionary<string, ResXDataNode>>();

		private Dictionary<string, string> _loadedFiles = new Dictionary<string, string>();
		private Dictionary<string, Image> _loadedImages = new Dictionary<string, Image>();

		private Control _loadedControl;
		private string _currentAssemblyResolverPath;

		public DotNetResourceHandler() {
            LoadedNames = new List<AssemblyName>();
            OutputAssemblies = new List<string>();
		}

		public override ResourceDataSet LoadedDataSet {
			get { return _resSet; }
		}

		public override bool HasChanges() {
			return _resSet.HasChanges();
		}

		public override bool HasProblems() {
			// Only entries of the default file land here; failures in culture files are written
			// into the grid cell instead.
			return !( _resSet.LoadProblemData.Count == 0 );
		}

		public override void CleanUp() {
			base.CleanUp();
			_resSet = new ResourceDataSet();
			_loadedNodes.Clear();
			_loadedFiles.Clear();
			_loadedImages.Clear();
			_loadedControl = null;
		}

		public override void LoadResource( string resourceFile ) {
			// Clears state from a previously loaded file so nodes, files and filters do not mix.
			CleanUp();

			var resourcePath = Path.GetDirectoryName( resourceFile );
			var resourceName = Path.GetFileName( resourceFile );

			CreateBaseModel( resourcePath, resourceName );
			// Must run after CreateBaseModel, because culture values are only placed into rows the
			// default file created.
			ExtendStringModel( resourcePath, resourceName );

			// Makes the loaded values the Original row version that ReplaceStringData compares
			// against.
			_resSet.AcceptChanges();
		}

		public override void SaveResource() {
			if ( _resSet.HasChanges() ) {
				ReplaceStringData();

				// Every loaded file is rewritten, even unchanged languages. Images, other data and
				// form entries are written back as loaded, since only string cells are merged into
				// the nodes.
				foreach ( var pair in _loadedNodes ) {
					// File.Create truncates an existing file, so the writer output fully replaces
					// it.
					using ( var stream = File.Create( _loadedFiles[pair.Key] ) ) {
						var writer = new ResXResourceWriter( stream );
						foreach ( var node in pair.Value ) {
							writer.AddResource( node.Value );
						}
						writer.Generate();
						writer.Close();
					}
				}
				_resSet.AcceptChanges();
			}
		}

		public override Dictionary<string, List<string>> CreateNavigationTree( string filepath ) {
			var result = new Dictionary<string, List<string>>();

			var sets = new List<string>();
			sets.Add( filepath );
			sets.Sort();
			result["SingleResources"] = sets;

			return result;
		}

		public Control LoadControl( string resourceFile ) {
			// The result is cached until CleanUp, so later calls return the same control whatever
			// resourceFile is passed.
			if ( _loadedControl == null && OutputAssemblies != null ) {
				foreach ( var assemblyPath in OutputAssemblies ) {
					_loadedControl = LoadControl( assemblyPath, resourceFile );
					// A failure label is non-null too, so it also ends the search and is cached.
					if ( _loadedControl != null ) {
						break;
					}
				}
			}

			return _loadedControl;
		}

		private Control LoadControl( string assemblyPath, string resourceFile ) {
			if ( File.Exists( assemblyPath ) ) {
				try {
					var ass = Assembly.LoadFile( assemblyPath );
					var path = Path.Combine( Path.GetDirectoryName( resourceFile ),
					                         Path.GetFileNameWithoutExtension( resourceFile ) );

					const int level = 0; //first level is part of the classname, we always use that.
					// For "C:\proj\Forms\MainForm.resx" the combined path is
					// "C:\proj\Forms\MainForm"; reversing its segments and taking element 0 gives
					// "MainForm".
					var className = path.Split( Path.DirectorySeparatorChar ).Reverse().ElementAtOrDefault( level );

					var classes = ass.GetTypes().ToList();
					// Matches any type derived from Control whose full name ends with that text,
					// so "App.MainForm" and "App.OtherMainForm" would both match "MainForm".
					var matches =
						classes.Where( n => n.FullName.EndsWith( className ) && n.IsSubclassOf( typeof (Control) ) )
							.ToList();

					// With no match or several matches nothing is created and null is returned.
					if ( matches.Count() == 1 ) {
						try {
							// The handler is hooked only while the instance is created and the
							// resolver path points to the assembly's folder, so dependencies next
							// to it can be found; finally unhooks it even when creation throws.
							AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
							_currentAssemblyResolverPath = Path.GetDirectoryName( assemblyPath );
							ObjectHandle handle = Activator.CreateInstanceFrom( assemblyPath, matches[0].FullName );
							var control = handle.Unwrap() as Control;
							if ( control != null ) {
								// Mouse and key input to the preview is filtered while it is
								// shown.
								SuppressRegistration( control );
							}
							return control;
						}
						finally {
							AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
						}
					}
				}
				catch ( Exception ex ) {
					//try to avoid unimportant exception types
					if ( ex.InnerException != null ) {
						// One level is unwrapped, so an exception thrown in the control's
						// constructor is shown rather than its wrapper.
						ex = ex.InnerException;
					}

					var message = string.Format( "Exception: {0}{1}{1}{2}", ex.Message, Environment.NewLine,
					                             ex.StackTrace );
					var failLabel = new Label();
					failLabel.ForeColor = Color.Tomato;
					failLabel.Text = message;
					// Sized to the measured text so the whole message and stack trace are visible.
					failLabel.Size = TextRenderer.MeasureText( failLabel.Text, failLabel.Font );

					return failLabel;
				}
			}
			return null;
		}

		public Dictionary<string, Image> LoadedImages {
			get { return _loadedImages; }
		}

		private Dictionary<string, ResXDataNode> LoadResxResource( string filePath ) {
			var data = new Dictionary<string, ResXDataNode>();
			using ( var stream = File.OpenRead( filePath ) )
			using ( var fileReader = new ResXResourceReader( stream ) ) {
				// Values stay as nodes, so types are resolved later by GetValue with LoadedNames
				// and the nodes can be written back unchanged.
				fileReader.UseResXDataNodes = true;

				foreach ( DictionaryEntry kvp in fileReader ) {
					data.Add( kvp.Key.ToString(), (ResXDataNode)kvp.Value );
				}
			}
			return data;
		}

		private void ReplaceStringData() {
			// find out which root node is changed and replace
			foreach ( ResourceDataSet.StringDataRow row in _resSet.StringData ) {
				// Unmodified rows are skipped; only Modified rows are merged.
				if ( row.RowState == DataRowState.Modified ) {
					foreach ( DataColumn column in _resSet.StringData.Columns ) {
						// Only the languages edited since loading are written, so a cell that shows
						// a load error keeps its entry as loaded.
						if ( column.ExtendedProperties.ContainsKey( "IsLanguage" )
						     && !Equals( row[column, DataRowVersion.Original], row[column] ) ) {
							var resLanguage = (string)column.ExtendedProperties["ResLanguage"];
							if ( !row.IsNull( column ) && !string.IsNullOrEmpty( (string)row[column] ) ) {
								// the new node keeps the comment of the entry it replaces.
								ResXDataNode oldNode;
								// TryGetValue leaves oldNode null for a name not yet in this
								// language, so the new node gets no comment.
								_loadedNodes[resLanguage].TryGetValue( row.Name, out oldNode );
								_loadedNodes[resLanguage][row.Name] =
									new ResXDataNode( row.Name, row[column] ) { Comment = oldNode != null ? oldNode.Comment : null };
							}

							//remove node if we have a empty of null value, we don't want empty nodes.
							//value is in another language, this will also be handled
							else if ( _loadedNodes[resLanguage].ContainsKey( row.Name ) ) {
								// Clearing a cell deletes the entry from that language's file
								// instead of writing an empty value.
								_loadedNodes[resLanguage].Remove( row.Name );
							}
						}
					}
				}
			}
		}

		private void CreateBaseModel( string path, string defaultResourceName ) {
			// The default file is stored under DefaultKey, next to culture files stored under
			// their culture text.
			_loadedFiles[DefaultKey] = Path.Combine( path, defaultResourceName );
			_loadedNodes[DefaultKey] = LoadResxResource( _loadedFiles[DefaultKey] );

			//column for the default language
			_resSet.StringData.Columns[DefaultKey].ExtendedProperties["IsLanguage"] = true;
			// ReplaceStringData uses ResLanguage to pick the node map a column's edits go to.
			_resSet.StringData.Columns[DefaultKey].ExtendedProperties["ResLanguage"] = DefaultKey;

			foreach ( var node in _loadedNodes[DefaultKey] ) {
				try {
					// A failure here, such as an unresolvable type, puts the entry into
					// LoadProblemData instead of stopping the load.
					object value = node.Value.GetValue( LoadedNames.ToArray() );

					if ( value is string ) {
						//form data as they are db related crops
						if ( node.Key.StartsWith( ">>" ) ) {
							// A string whose key starts with ">>" goes to FormData instead of the
							// editable string table.
							_resSet.FormData.AddFormDataRow( node.Key, value.ToString() );
						}
						else {
							_resSet.StringData.AddStringDataRow( node.Key, node.Value.Comment, value.ToString() );
						}
					}
					else if ( value is Image ) {
						_loadedImages[node.Key] = (Image)value;
					}
					else {
						// Any other type is stored as its ToString text.
						_resSet.OtherData.AddOtherDataRow( node.Key, value.ToString() );
					}
				}
				catch ( Exception exp ) {
					_resSet.LoadProblemData.AddLoadProblemDataRow( node.Key, exp.Message );
				}
			}
		}

		private void ExtendStringModel( string path, string defaultResourceName ) {
			var fileNameWihtoutExt = Path.GetFileNameWithoutExtension( defaultResourceName );
			// For "Strings.resx" this finds files such as "Strings.de-DE.resx" in the same folder.
			var extendedResources = Directory.GetFiles( path, string.Format( "{0}.*.resx", fileNameWihtoutExt ) );

			foreach ( var resource in extendedResources ) {
				var split = resource.Split( '.' );
				// Splitting "C:\res\Strings.de-DE.resx" on '.' gives ..., "de-DE", "resx"; the
				// next-to-last part is the culture.
				var culture = split[split.Length - 2];

				var cultureName = culture;
				try {
					// An unknown culture name throws and is ignored; the column then keeps the raw
					// culture text as its caption.
					cultureName = System.Globalization.CultureInfo.GetCultureInfo( culture ).DisplayName;
				}
				catch {}

				var column = _resSet.StringData.Columns.Add( cultureName, typeof (string) );
				column.ExtendedProperties["ResLanguage"] = culture;
				column.ExtendedProperties["IsLanguage"] = true;

				_loadedFiles[culture] = resource;
				_loadedNodes[culture] = LoadResxResource( resource );

				foreach ( var node in _loadedNodes[culture] ) {
					// Keys missing from the default file have no row and are skipped, though they
					// stay in the node map and are written on save.
					var row = _resSet.StringData.FindByName( node.Key );
					if ( row != null ) {
						try {
							object value = node.Value.GetValue( LoadedNames.ToArray() );
							row[column] = value.ToString();
						}
						catch ( Exception exp ) {
							// The error text becomes the cell value; it is only written back if
							// the user edits that cell.
							row[column] = exp.Message;
						}
					}
				}
			}
		}

		private Assembly CurrentDomain_AssemblyResolve( object sender, ResolveEventArgs args ) {
			try {
				var assemblyKey = args.Name.Split( new char[] {} );
				var assemblyFileName = assemblyKey[0].Substring( 0, assemblyKey[0].Length - 1 );

				var assemblyFile = Path.Combine( _currentAssemblyResolverPath, assemblyFileName + ".dll" );
				if ( !File.Exists( assemblyFile ) ) {
					assemblyFile = Path.Combine( _currentAssemblyResolverPath, assemblyFileName + ".exe" );
				}

				// If neither a .dll nor an .exe exists, LoadFile throws and null is returned, so
				// the runtime reports the load failure as usual.
				var assembly = Assembly.LoadFile( assemblyFile );
				return assembly;
			}
			catch ( Exception ex ) {
				TraceLog.IgnoreException( ex );
				return null;
			}
		}
	}
}
