/*
 * An editable WPF combo box that filters its items as the user types. Each Text change restarts a
 * 300 ms one-shot timer, and the timer callback queues FilterItems on the dispatcher. FilterItems
 * swaps ItemsSource for the matching subset of InitialItemsSource, selects the first match, and
 * restores the typed text and selection. ItemsSource and InitialItemsSource copy each other's new
 * values unless _suppressPropertyChanged is set. Filtering and the drop-down handlers set that
 * flag while swapping lists, so a filtered list is not taken as the full list.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Alrivel.Menhir.Base;

namespace Alrivel.Jade.WPF
{
	public class AutocompleteComboBox : ComboBox
	{
		public static readonly DependencyProperty InitialItemsSourceProperty =
			DependencyProperty.Register("InitialItemsSource", typeof (IEnumerable), typeof (AutocompleteComboBox));

		private const int FilterDelayMilliseconds = 300;
		private const string PartEditableTextBox = "PART_EditableTextBox";
		private readonly Timer _timer;
		private bool _suppressPropertyChanged;
		private string _lastSearchText = string.Empty;
		private TextBox _textBox;

		public AutocompleteComboBox()
		{
			IsEditable = true;
			IsTextSearchEnabled = false;
			// The timer starts disarmed, because a due time of Infinite never fires.
			_timer = new Timer(FilterItemsTimerCallback, null, Timeout.Infinite, Timeout.Infinite);
		}

		public IEnumerable InitialItemsSource
		{
			get { return (IEnumerable) GetValue(InitialItemsSourceProperty); }
			set { SetValue(InitialItemsSourceProperty, value); }
		}

		private TextBox TextBox
		{
			get { return _textBox ?? (_textBox = (TextBox) GetTemplateChild(PartEditableTextBox)); }
		}

		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			base.OnPreviewTextInput(e);
			IsDropDownOpen = true;
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (_suppressPropertyChanged)
			{
				return;
			}
			if (e.Property == TextProperty)
			{
				// A period of 0 fires once. Each change reschedules the timer, so filtering runs
				// 300 ms after the last keystroke.
				_timer.Change(FilterDelayMilliseconds, 0);
			}
			else if (e.Property == ItemsSourceProperty)
			{
				// A list assigned to ItemsSource from outside becomes the full list used for
				// filtering.
				if (!Equals(InitialItemsSource, e.NewValue))
				{
					InitialItemsSource = (IEnumerable) e.NewValue;
				}
			}
			else if (e.Property == InitialItemsSourceProperty && !Equals(ItemsSource, e.NewValue))
			{
				ItemsSource = (IEnumerable) e.NewValue;
			}
		}

		protected override void OnDropDownOpened(EventArgs e)
		{
			_suppressPropertyChanged = true;
			// Opening the drop-down shows the full list again.
			if (!Equals(ItemsSource, InitialItemsSource))
			{
				ItemsSource = InitialItemsSource;
			}
			_suppressPropertyChanged = false;
			base.OnDropDownOpened(e);
		}

		protected override void OnDropDownClosed(EventArgs e)
		{
			base.OnDropDownClosed(e);
			_suppressPropertyChanged = true;
			if (!Equals(ItemsSource, InitialItemsSource))
			{
				ItemsSource = InitialItemsSource;
			}
			// Text that matches no item is cleared on close.
			if (SelectedItem == null && !string.IsNullOrEmpty(Text))
			{
				Text = string.Empty;
			}
			_suppressPropertyChanged = false;
		}

		private void FilterItemsTimerCallback(object state)
		{
			// The callback runs off the UI thread, so the timer is disarmed here and the element
			// work is sent to the dispatcher.
			_timer.Change(Timeout.Infinite, Timeout.Infinite);
			Dispatcher.BeginInvoke(new Action(FilterItems));
		}

		private void FilterItems()
		{
			// Nothing is filtered when the text already shows the selected item, such as right
			// after choosing one.
			if (SelectedItem != null && Text == GetDisplayMemberValue(SelectedItem))
			{
				return;
			}
			_suppressPropertyChanged = true;
			string searchText = Text;
			int selectionStart = TextBox?.SelectionStart ?? 0;
			int selectionLength = TextBox?.SelectionLength ?? 0;
			if (string.IsNullOrEmpty(searchText))
			{
				ItemsSource = InitialItemsSource;
			}
			else if (searchText != _lastSearchText || ItemsSource == InitialItemsSource)
			{
				// A search source is told the text before the local filter reads its items.
				if (InitialItemsSource is ISearchItemSource s)
				{
					s.SearchSource(searchText);
				}
				// Only items whose display value StringHelper.IsSame accepts against the search
				// text are kept.
				ItemsSource = InitialItemsSource?.Cast<object>().Where(item => StringHelper.IsSame(GetDisplayMemberValue(item), searchText)).ToList();
			}
			SelectedItem = Items.Count > 0 ? Items.GetItemAt(0) : null;
			if (Items.Count == 1)
			{
				// A single match autocompletes. Its full display text replaces the input and is
				// fully selected, so the next keystroke overwrites it.
				Text = GetDisplayMemberValue(SelectedItem);
				TextBox?.Select(0, Text.Length);
			}
			else if (Text != searchText)
			{
				// Setting SelectedItem can change Text, so the typed text and caret selection are
				// put back.
				Text = searchText;
				TextBox?.Select(selectionStart, selectionLength);
			}
			DependencyObject target = TextBox ?? (DependencyObject) this;
			DependencyObject scope = FocusManager.GetFocusScope(target);
			// The drop-down reopens only while the text box or the control has focus in its scope.
			if (scope != null && FocusManager.GetFocusedElement(scope) == target)
			{
				IsDropDownOpen = true;
			}
			_lastSearchText = searchText;
			_suppressPropertyChanged = false;
		}

		private string GetDisplayMemberValue(object item)
		{
			if (item is string s)
			{
				return s;
			}
			Type itemType = item.GetType();
			// Strings and primitives show themselves. Other items read the DisplayMemberPath
			// property by reflection and fall back to ToString when no such property exists. A
			// null property value shows as an empty string.
			if (itemType.IsPrimitive)
			{
				return item.ToString();
			}
			PropertyInfo displayMemberInfo = itemType.GetProperty(DisplayMemberPath);
			return displayMemberInfo != null ? (displayMemberInfo.GetValue(item, null)?.ToString() ?? string.Empty) : item.ToString();
		}
	}
}
