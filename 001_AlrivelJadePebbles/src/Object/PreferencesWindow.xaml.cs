namespace Alrivel.Jade.Pebbles.Object
{
    using System;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;

    using Alrivel.Jade.WPF;
    using Alrivel.Menhir.Utils;

    /// <summary>
    /// Interaction logic for PreferencesWindow.xaml.
    /// </summary>
    public partial class PreferencesWindow : JadeWindow
    {
        /// <summary>
        /// The search pattern.
        /// </summary>
        private readonly string _searchPattern;

        /// <summary>
        /// The view model.
        /// </summary>
        private PreferencesViewModel _viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreferencesWindow"/> class.
        /// </summary>
        /// <param name="searchPattern">The search pattern.</param>
        public PreferencesWindow(string searchPattern = "*.*")
        {
            this._searchPattern = searchPattern;
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Capture the context here, on the UI thread, because the loader adds to the bound
            // collection from a worker thread and must post those changes back to this context.
            this._viewModel = new PreferencesViewModel(SynchronizationContext.Current);
            this.DataContext = this._viewModel;
            // DataContext is set before loading starts, so the bindings already see the empty
            // collection and follow it as entries arrive.
            await this._viewModel.LoadPreferencesAsync(this._searchPattern);
        }

        /// <summary>
        /// Handles the Click event of the SaveButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Validate preferences and display any errors.
                if (!this._viewModel.Validate())
                {
                    // Return without saving anything and leave the window open, so the reported
                    // problems can be corrected first.
                    return;
                }

                foreach (var pref in this._viewModel.Preferences)
                {
                    // An entry that cannot save gets a warning, but the loop goes on with the
                    // others and the window still closes afterwards.
                    if (pref.CanSave)
                    {
                        pref.Save();
                    }
                    else
                    {
                        MessageBox.Show($@"Settings of preference {pref.Title} could not be saved.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                this.Close();
            }
            catch (Exception ex)
            {
                // On an exception the window stays open. Entries saved before the failing one stay
                // saved.
                MessageBox.Show(Alrivel.Menhir.Base.ExceptionHelper.BuildMessage(ex), "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Handles the Click event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (var pref in this._viewModel.Preferences)
                {
                    // Reject every entry, including pages that were never selected or activated,
                    // so no pending edit survives Cancel.
                    pref.Reject();
                }

                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Alrivel.Menhir.Base.ExceptionHelper.BuildMessage(ex), "Warning", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The preferences view model.
        /// </summary>
        internal class PreferencesViewModel : Alrivel.Menhir.Base.NotifyPropertyBase
        {
            /// <summary>
            /// The synchronization context.
            /// </summary>
            private readonly SynchronizationContext _syncContext;

            /// <summary>
            /// The selected preferences.
            /// </summary>
            private IPreferenceEntryUi _selectedPreferences;

            /// <summary>
            /// Initializes a new instance of the <see cref="PreferencesViewModel"/> class.
            /// </summary>
            /// <param name="syncContext">The synchronization context.</param>
            public PreferencesViewModel(SynchronizationContext syncContext)
            {
                this._syncContext = syncContext;
            }

            /// <summary>
            /// Gets or sets the preferences.
            /// </summary>
            /// <value>
            /// The preferences.
            /// </value>
            public ObservableCollection<IPreferenceEntryUi> Preferences { get; set; } =
                new ObservableCollection<IPreferenceEntryUi>();

            /// <summary>
            /// Gets a value indicating whether this instance has validation errors.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance has validation errors; otherwise, <c>false</c>.
            /// </value>
            public bool HasValidationErrors
            {
                get
                {
                    var all = this.Preferences;
                    // Every read calls Validate on the entries again. Any stops at the first entry
                    // with errors. A null result or a null collection counts as no errors.
                    return all?.Any(x => x.Validate()?.HasErrors ?? false) ?? false;
                }
            }

            /// <summary>
            /// Gets the validation messages.
            /// </summary>
            /// <value>
            /// The validation messages.
            /// </value>
            public string ValidationMessages => Alrivel.Menhir.Base.ValidationIssue.All(this.Preferences).Messages;

            /// <summary>
            /// Gets or sets the selected preferences.
            /// </summary>
            /// <value>
            /// The selected preferences.
            /// </value>
            public IPreferenceEntryUi SelectedPreferences
            {
                get
                {
                    return this._selectedPreferences;
                }

                set
                {
                    // Activate runs only when the selection really changes. Selecting the same
                    // page again does not activate it twice, and a null selection activates
                    // nothing.
                    if (this.ChangeField(ref this._selectedPreferences, value, nameof(this.SelectedPreferences)))
                    {
                        value?.Activate();
                    }
                }
            }

            /// <summary>
            /// Validates this instance.
            /// </summary>
            /// <returns>
            ///   <c>true</c> if this instance has no errors; otherwise, <c>false</c>.
            /// </returns>
            public bool Validate()
            {
                if (this.HasValidationErrors)
                {
                    // Raise the change only on failure, so the red message block is refreshed with
                    // the current issues before Save returns.
                    this.OnPropertiesChanged(nameof(this.HasValidationErrors), nameof(this.ValidationMessages));
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Loads the preferences asynchronously.
            /// </summary>
            /// <param name="searchPattern">The search pattern.</param>
            /// <returns>The async task.</returns>
            public async Task LoadPreferencesAsync(string searchPattern = "*.*")
            {
                await Task.Run(
                    () =>
                    {
                        var folder = Path.GetDirectoryName(Alrivel.Menhir.Base.AssemblyHelper.PeakAssembly.Location);
                        var manager = new InterfaceLoadManager<IPreferenceEntryUi>();
                        manager.LoadInterfaces(folder, searchPattern, true);
                        if (manager.LoadedInterfaces.Count > 0)
                        {
                            // Only active entries are listed. OrderBy is stable, so entries with
                            // equal OrderKey keep the order the manager loaded them in.
                            using (var enumerator = manager.LoadedInterfaces.Where(pe => pe.IsActive).OrderBy(pe => pe.OrderKey).GetEnumerator())
                            {
                                while (enumerator.MoveNext())
                                {
                                    var entry = enumerator.Current;
                                    // Each entry is posted separately, in sorted order. The UI
                                    // thread runs these asynchronously, so the list fills after
                                    // the loop has moved on. A new entry variable is declared on
                                    // each pass, so each lambda adds its own entry and not the
                                    // last one.
                                    this._syncContext.Post(state => this.Preferences.Add(entry), null);
                                }
                            }
                        }

                        // This is posted after every add, so the UI context runs it after the list
                        // is filled. It is also posted when nothing loaded. With no active
                        // entries, FirstOrDefault gives null and the content area stays empty.
                        this._syncContext.Post(state => { this.SelectedPreferences = this.Preferences.FirstOrDefault(); }, null);
                    });
            }
        }
    }

    /// <summary>
    /// The stream wrapper.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    internal class StreamWrapper : IStream
    {
        /// <summary>
        /// The inner.
        /// </summary>
        private Stream _inner;

        /// <summary>
        /// Initializes a new instance of the <see cref="StreamWrapper"/> class.
        /// </summary>
        /// <param name="inner">The inner.</param>
        public StreamWrapper(Stream inner)
        {
            // The wrapper never closes or disposes the inner stream. The caller keeps ownership of
            // it.
            this._inner = inner;
        }

        /// <summary>
        /// Retrieves a new stream object that references the same bytes as the original stream, but with an independent seek pointer.
        /// </summary>
        /// <param name="ppstm">A reference to the new IStream object.</param>
        public void Clone(out IStream ppstm)
        {
            // Only Read, Write, Seek and Stat use the inner stream. The other members throw, and
            // COM callers get this as a failure HRESULT.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Ensures that any changes made to a stream object that is open in transacted mode are reflected in the parent storage.
        /// </summary>
        /// <param name="grfCommitFlags">Controls how the changes for the stream object are committed.</param>
        public void Commit(int grfCommitFlags)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Copies a specified number of bytes from the current seek pointer in the stream to the current seek pointer in another stream.
        /// </summary>
        /// <param name="pstm">A reference to the destination stream.</param>
        /// <param name="cb">The number of bytes to copy from the source stream.</param>
        /// <param name="pcbRead">On successful return, contains the actual number of bytes read from the source.</param>
        /// <param name="pcbWritten">On successful return, contains the actual number of bytes written to the destination.</param>
        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Restricts access to a specified range of bytes in the stream.
        /// </summary>
        /// <param name="libOffset">The byte offset for the beginning of the range.</param>
        /// <param name="cb">The length of the range to restrict, in bytes.</param>
        /// <param name="dwLockType">The requested restrictions on accessing the range.</param>
        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads a specified number of bytes from the stream object into memory starting at the current seek pointer.
        /// </summary>
        /// <param name="pv">A pointer to the buffer into which the stream is read.</param>
        /// <param name="cb">The number of bytes of data to read from the stream object.</param>
        /// <param name="pcbRead">A pointer to a ULONG variable that receives the actual number of bytes read from the stream object.</param>
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            // Data is always read into the start of pv. Stream.Read may return fewer than cb
            // bytes, and it returns 0 at the end of the stream. The real count is what gets
            // reported.
            long num = this._inner.Read(pv, 0, cb);
            // The count pointer is optional. A zero pointer means the caller does not want the
            // count.
            if (pcbRead != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcbRead, (int)num);
            }
        }

        /// <summary>
        /// Discards all changes that have been made to a transacted stream since the last IStream::Commit call.
        /// </summary>
        public void Revert()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Changes the seek pointer to a new location relative to the beginning of the stream, the end of the stream, or the current seek pointer.
        /// </summary>
        /// <param name="dlibMove">The displacement to be added to the location indicated by the dwOrigin parameter.</param>
        /// <param name="dwOrigin">The origin for the displacement specified in dlibMove.</param>
        /// <param name="plibNewPosition">A pointer to the location where this method writes the value of the new seek pointer from the beginning of the stream.</param>
        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // This cast works because STREAM_SEEK_SET, CUR and END (0, 1, 2) have the same values
            // as SeekOrigin Begin, Current and End.
            long num = this._inner.Seek(dlibMove, (System.IO.SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
            {
                // The new position is a 64-bit value counted from the start of the stream, so it
                // is written as Int64.
                Marshal.WriteInt64(plibNewPosition, num);
            }
        }

        /// <summary>
        /// Changes the size of the stream object.
        /// </summary>
        /// <param name="libNewSize">The new size of the stream as a number of bytes.</param>
        public void SetSize(long libNewSize)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Retrieves the STATSTG structure for this stream.
        /// </summary>
        /// <param name="pstatstg">A pointer to a STATSTG structure where this method places information about this stream.</param>
        /// <param name="grfStatFlag">Specifies that this method does not return some of the fields in the STATSTG structure, thus saving a little memory allocation operation.</param>
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            // grfStatFlag is ignored, so the name is always filled in. Streams that are not
            // FileStreams get an empty name. Length throws on streams that cannot seek.
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG
                           {
                               cbSize = this._inner.Length,
                               type = 2,
                               pwcsName = this._inner is FileStream stream ? stream.Name : string.Empty
                           };
        }

        /// <summary>
        /// Removes the access restriction on a range of bytes previously restricted with LockRegion.
        /// </summary>
        /// <param name="libOffset">The byte offset for the beginning of the range.</param>
        /// <param name="cb">The length, in bytes, of the range to restrict.</param>
        /// <param name="dwLockType">The access restrictions previously placed on the range.</param>
        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes a specified number of bytes into the stream object starting at the current seek pointer.
        /// </summary>
        /// <param name="pv">A pointer to the buffer containing the data to be written to the stream.</param>
        /// <param name="cb">The number of bytes of data to attempt to write into the stream.</param>
        /// <param name="pcbWritten">A pointer to a ULONG variable that receives the actual number of bytes written into the stream.</param>
        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            this._inner.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
            {
                // Stream.Write either writes all cb bytes or throws, so cb is reported as the
                // number written.
                Marshal.WriteInt32(pcbWritten, cb);
            }
        }
    }
}
