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
}
