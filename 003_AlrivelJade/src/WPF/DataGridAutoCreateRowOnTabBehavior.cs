/*
 * Watches Tab presses on a DataGrid through PreviewKeyDown. When Tab is pressed in the last column
 * of the second-to-last item, that row's edit is committed. Any exception is logged and ignored.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using Alrivel.Menhir.Log;

namespace Alrivel.Jade.WPF
{
	public class DataGridAutoCreateRowOnTabBehavior : Behavior<DataGrid>
	{
		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.PreviewKeyDown += AssociatedObject_AssociatedObject_KeyDown;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.PreviewKeyDown -= AssociatedObject_AssociatedObject_KeyDown;
		}

		private void AssociatedObject_AssociatedObject_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key != Key.Tab)
			{
				return;
			}
			DataGrid dataSource = sender as DataGrid;
			if (dataSource == null)
			{
				return;
			}
			try
			{
				// When the grid's last item is the new-row placeholder, Count - 2 is the last real
				// row. For example, with 5 items that is index 3.
				if (dataSource.SelectedIndex == dataSource.Items.Count - 2 && dataSource.CurrentColumn.DisplayIndex == dataSource.Columns.Count - 1)
				{
					dataSource.CommitEdit(DataGridEditingUnit.Row, true);
				}
			}
			catch (System.Exception exception)
			{
				TraceLog.IgnoreException(exception);
			}
		}
	}
}
