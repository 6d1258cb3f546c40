/*
 * A WinForms combo box that raises PropertyChanged when Enabled, Text, Visible, the selection or
 * the selected value change, shows enum list items as text in a chosen style, and offers two ways
 * to auto-complete typed text. SetAutoComplete resolves the requested mode once and stores it. The
 * built-in mode hands completion to the framework's list-item suggest-append. The OleCompatible
 * mode is run by OnKeyPress, which calls ExecuteIndependentAutoComplete to search the items
 * itself. AutoEnumFormat is read on every format pass, so changing it affects items formatted
 * afterwards.
 */
namespace Alrivel.Jade {
    using System.ComponentModel;
    using System.Threading;
    using System.Windows.Forms;
    using Alrivel.Menhir.Base;
    using Alrivel.Menhir.Binding;

    public class JadeComboBox : System.Windows.Forms.ComboBox, IBindingPropertyChanged {

        public enum AutoCompleteType {
            None = 0,
            Automatic = 1,
            BuildIn = 2,
            OleCompatible = 3,
        }

        public enum AutoEnumFormatKind {
            Description = 0,
            Code = 1,
            Pure = 2,
            UnderscoreToSpace = 3,
        }

        /// <summary>
        /// Starts as None, the enum's zero value, until SetAutoComplete is called; Automatic is
        /// never left here because SetAutoComplete replaces it with BuildIn or OleCompatible.
        /// </summary>
        private AutoCompleteType _autoCompleteType;

        public event PropertyChangedEventHandler PropertyChanged;

        public AutoEnumFormatKind AutoEnumFormat { set; get; }

        public void SetAutoComplete(AutoCompleteType type) {
            this._autoCompleteType = type;
            if (this._autoCompleteType == AutoCompleteType.Automatic) {
                // Automatic is settled by the calling thread's apartment: STA picks the framework
                // completion, which WinForms only supports on STA threads, and any other apartment
                // state picks the key-press search.
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA) {
                    this._autoCompleteType = AutoCompleteType.BuildIn;
                } else {
                    this._autoCompleteType = AutoCompleteType.OleCompatible;
                }
            }
            // Only BuildIn writes AutoCompleteMode and AutoCompleteSource; a later call with None
            // or OleCompatible leaves whatever an earlier BuildIn call set.
            if (this._autoCompleteType == AutoCompleteType.BuildIn) {
                this.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
                this.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            }
        }

        /// <summary>
        /// 触发一个 PropertyChanged 事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        protected virtual void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void OnEnabledChanged(System.EventArgs e) {
            base.OnEnabledChanged(e);
            this.OnPropertyChanged("Enabled");
        }

        protected override void OnTextChanged(System.EventArgs e) {
            base.OnTextChanged(e);
            this.OnPropertyChanged("Text");
        }

        protected override void OnVisibleChanged(System.EventArgs e) {
            base.OnVisibleChanged(e);
            this.OnPropertyChanged("Visible");
        }

        /// <summary>
        /// A new index also means a new item, so bound listeners are told about both names.
        /// </summary>
        protected override void OnSelectedIndexChanged(System.EventArgs e) {
            base.OnSelectedIndexChanged(e);
            this.OnPropertyChanged("SelectedIndex");
            this.OnPropertyChanged("SelectedItem");
        }

        protected override void OnSelectedValueChanged(System.EventArgs e) {
            base.OnSelectedValueChanged(e);
            this.OnPropertyChanged("SelectedValue");
        }

        protected override void OnFormat(ListControlConvertEventArgs e) {
            base.OnFormat(e);

            // Pure keeps the base formatting, and only string targets are rewritten; for example
            // an item named Not_Set under UnderscoreToSpace is shown as "Not Set".
            if (this.AutoEnumFormat != AutoEnumFormatKind.Pure && e.ListItem.GetType().IsEnum) {
                if (e.DesiredType == typeof(string)) {
                    if (this.AutoEnumFormat == AutoEnumFormatKind.Description) {
                        e.Value = EnumHelper.GetDescription(e.ListItem);
                    } else if (this.AutoEnumFormat == AutoEnumFormatKind.Code) {
                        e.Value = EnumHelper.GetCodeText(e.ListItem);
                    } else if (this.AutoEnumFormat == AutoEnumFormatKind.UnderscoreToSpace) {
                        e.Value = e.ListItem.ToString().Replace('_', ' ');
                    }
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
            if (this._autoCompleteType == AutoCompleteType.OleCompatible) {
                this.ExecuteIndependentAutoComplete(e);
            }
        }

        /// <summary>
        /// Builds the text the box would hold after this key, looks for the first item that starts
        /// with it, and if one is found selects it with the completed tail highlighted and marks
        /// the key handled so the default insertion does not happen; with no match the key passes
        /// through untouched.
        /// </summary>
        public void ExecuteIndependentAutoComplete(KeyPressEventArgs e) {
            string original = string.Empty;
            // Backspace: with the caret at 0 or 1 the box is cleared; otherwise, with no selection
            // the last character is dropped, and with a selection the text is cut to one character
            // before the selection start, e.g. "Apple" with "le" selected from 3 becomes "Ap".
            if (e.KeyChar == 0x08) {
                if (this.SelectionStart <= 1) {
                    this.Text = string.Empty;
                    //退格、当长度小于等于1
                    return;
                } else {
                    if (this.SelectionLength == 0) {
                        original = this.Text.Substring(0, this.Text.Length - 1);
                    } else {
                        original = this.Text.Substring(0, this.SelectionStart - 1);
                    }
                }

            } else {
                // A typed character either extends the whole text or replaces the selection and
                // all text after it, e.g. "Ap" followed by a selected "ple" and the key 'r' gives
                // "Apr".
                if (this.SelectionLength == 0) {
                    original = this.Text + e.KeyChar.ToString();
                } else {
                    original = this.Text.Substring(0, this.SelectionStart) + e.KeyChar.ToString();
                }
            }
            int num = this.FindString(original);
            if (num != -1) {
                // Highlighting from the typed length to the end leaves the completed part
                // selected, so the next key replaces it; typing "ap" that matches "Apple" selects
                // "ple" from index 2.
                this.SelectedText = string.Empty;
                this.SelectedIndex = num;
                this.SelectionStart = original.Length;
                this.SelectionLength = this.Text.Length;
                e.Handled = true;
            }
        }

    }

}
