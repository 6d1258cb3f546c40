using System;
using System.IO;
using System.Runtime.InteropServices;
using Alrivel.Menhir.Base;
using Alrivel.Menhir.IO;
using Microsoft.Win32;

namespace Alrivel.Jade.Pebbles.Object
{
    /// <summary>
    /// Handle preview of file
    /// </summary>
    public class PreviewHandlerButler : IDisposable
    {
        private bool _disposed;
        private object _currentPreviewHandler;
        private Guid _currentPreviewHandlerGuid;
        private Stream _currentPreviewHandlerStream;

        public string ErrorMessage { get; protected set; }

        public PreviewHandlerButler()
        {
            _currentPreviewHandlerGuid = Guid.Empty;
        }

        ~PreviewHandlerButler()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    UnloadPreviewHandler();

                    if (_currentPreviewHandler != null)
                    {
                        Marshal.FinalReleaseComObject(_currentPreviewHandler);
                        _currentPreviewHandler = null;
                        GC.Collect();
                    }
                }
                _disposed = true;
            }
        }

        internal IPreviewHandler GetHandler()
        {
            return _currentPreviewHandler as IPreviewHandler;
        }

        public static bool HandlerIsSupported(string filename)
        {
            try
            {
                if (string.IsNullOrEmpty(Path.GetExtension(filename)))
                    return false;

                return !IsDangerous(filename) && GetHandlerGuid(filename) != Guid.Empty;
            }
            catch (Exception e)
            {
                Menhir.Log.TraceLog.IgnoreException(e);
                return false;
            }
        }

        private static readonly string[] DangerousExtensions = {
            ".exe", ".bat", ".cmd", ".com", ".bin", ".cpl", ".jse", ".lnk", ".msi", ".paf",
            ".ps1", ".reg", ".scr", ".sct", ".vbs", ".wsf", ".js" };

        public static bool IsDangerous(string filename)
        {
            string ext = Path.GetExtension(filename);

            if (string.IsNullOrEmpty(ext))
                return false;

            return Array.Exists(DangerousExtensions, x => x.IsSame(ext));
        }

        private static Guid GetHandlerGuid(string filename)
        {
            RegistryKey rk = Registry.ClassesRoot.OpenSubKey(Path.GetExtension(filename));
            if (rk != null)
            {
                /*
                 * PreviewHandler key (Documented)
                 */
                RegistryKey previewHandlerKey = rk.OpenSubKey(@"shellex\{8895b1c6-b41f-4c1c-a562-0d564250836f}");
                if (previewHandlerKey != null)
                    return new Guid(Convert.ToString(previewHandlerKey.GetValue(null)));

                /*
                 * Try the type the extension's default value points to
                 */
                string defaultIcon = Convert.ToString(rk.GetValue(null));
                if (defaultIcon != null)
                {
                    previewHandlerKey = 
                        Registry.ClassesRoot.OpenSubKey(defaultIcon + @"\shellex\{8895b1c6-b41f-4c1c-a562-0d564250836f}");
                    if (previewHandlerKey != null)
                        return new Guid(Convert.ToString(previewHandlerKey.GetValue(null)));
                }
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Perform safe unload and load of a new preview handler allowing another preview handler to be attached to
        /// this.
        /// </summary>
        /// <param name="filename">new file to load into the preview handler</param>
        /// <returns>false if a preview handler is not available for the new file or could not be created</returns>
        public virtual bool Open(string filename)
        {
            UnloadPreviewHandler();

            if (string.IsNullOrEmpty(filename))
            {
                ErrorMessage = "No file loaded.";
                return false;
            }

            if (IsDangerous(filename))
            {
                ErrorMessage = "No file loaded - dangerous extension.";
                return false;
            }

            if (!File.Exists(filename))
            {
                ErrorMessage = "File not found.";
                return false;
            }

            Guid newPreviewHandlerGuid = GetHandlerGuid(filename);
            if (newPreviewHandlerGuid == Guid.Empty)
            {
                ErrorMessage = "No preview available.";
                return false;
            }

            try
            {
                ErrorMessage = string.Empty;

                if (newPreviewHandlerGuid != _currentPreviewHandlerGuid)
                {
                    _currentPreviewHandlerGuid = newPreviewHandlerGuid;

                    if (_currentPreviewHandler != null)
                    {
                        Marshal.FinalReleaseComObject(_currentPreviewHandler);
                    }

                    Type comType = Type.GetTypeFromCLSID(_currentPreviewHandlerGuid);
                    _currentPreviewHandler = Activator.CreateInstance(comType);
                }

                // Some preview handlers choose one or the other so try both.
                var initWithFile = _currentPreviewHandler as IInitializeWithFile;
                if (initWithFile != null)
                {
                    filename = CreatePreviewCopy(filename);
                    initWithFile.Initialize(filename, 0);
                }
                else
                {
                    var initWithStream = _currentPreviewHandler as IInitializeWithStream;
                    if (initWithStream != null)
                    {
                        // If we are small enough, buffer to memory
                        // otherwise load from a temp copy
                        if (new FileInfo(filename).Length < 10485760) // 10MB
                        {
                            MemoryStream ms = new MemoryStream();

                            using (FileStream fs = File.OpenRead(filename))
                            {
                                fs.CopyTo(ms);
                            }

                            _currentPreviewHandlerStream = ms;
                        }
                        else
                        {
                            filename = CreatePreviewCopy(filename);
                            _currentPreviewHandlerStream = File.OpenRead(filename);
                        }
                        var custom = new StreamWrapper(_currentPreviewHandlerStream);

                        initWithStream.Initialize(custom, 0);
                    }
                }

                // If everything was initialized make sure that it's IPreviewHandler
                return _currentPreviewHandler is IPreviewHandler;
            }
            catch (Exception ex)
            {
                // Catch any error and keep it as the error message
                ErrorMessage = "Preview could not be generated.\n" + ex.Message;
            }

            return false;
        }

        /// <summary>
        /// Creates a copy of a file in a Preview folder in %temp% folder 
        /// </summary>
        /// <param name="filename"></param>
        /// <returns>path to the newly created preview copy</returns>
        private string CreatePreviewCopy(string filename)
        {
            string tempPath = IOManager.EnsureTempPath(new[] { "Preview" });
            string previewPath = Path.Combine(tempPath, Path.GetFileName(filename));
            try
            {
                File.Copy(filename, previewPath, true);
                // we need to make sure it's not read only
                new AttributeManager(previewPath).Remove(FileAttributes.ReadOnly);
            }
            catch (Exception)
            {
                // If that has failed - try to use a random guid instead of a file name
                previewPath = Path.Combine(tempPath,
                    Path.GetFileNameWithoutExtension(filename) + '.' +
                    GuidHelper.ToHyphenLess(Guid.NewGuid()) + Path.GetExtension(filename));

                File.Copy(filename, previewPath, true);
            }

            return previewPath;
        }

        public void UnloadPreviewHandler()
        {
            var previewHandler = _currentPreviewHandler as IPreviewHandler;
            if (previewHandler != null)
            {
                try
                {
                    previewHandler.Unload();
                }
                catch (Exception e)
                {
                    Menhir.Log.TraceLog.IgnoreException(e);
                }
            }

            if (_currentPreviewHandlerStream != null)
            {
                _currentPreviewHandlerStream.Close();
                _currentPreviewHandlerStream.Dispose();
                _currentPreviewHandlerStream = null;
            }
        }
    }
}
