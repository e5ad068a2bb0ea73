/*
 * Diagnostics window that shows command statistics and a memory summary, and filters a tree of
 * reference items by a type-name substring. The constructor binds the command-average collection
 * and the memory text, then restores the last chosen tab. On load, the window adds grid columns
 * for each custom type counter and reapplies any remembered filter. Typing in the filter box
 * stores the text in a static property and queues one idle-priority pass that asks each top-level
 * RefItem to re-raise its visibility, recursing through visible children. The tab index and the
 * filter are static, so they carry over to the next window opened in the process.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Prisarix.Utils;
using static Prisarix.Utils.DiagnosticsService;
using static Prisarix.Utils.CommandDiagnosticInfo;
using Action = System.Action;


namespace Prisarix.Wpf.Diagnostics
{
	internal partial class DiagnosticsForm
	{
		public static DependencyProperty CommandAverageStatsProperty = DependencyProperty.Register(
			"CommandAverageStats", typeof(ObservableCollection<CommandAverageDiagnosticInfo>), typeof(DiagnosticsForm));

		public static DependencyProperty TotalMemoryStatsProperty =
			DependencyProperty.Register("TotalMemoryStats", typeof(string), typeof(DiagnosticsForm));

		/// <summary>
		/// Static so the selected tab survives closing the window; the constructor reads it and
		/// SelectionChanged writes it.
		/// </summary>
		private static int _tabInd;
		/// <summary>
		/// Last queued filter pass; UpdateFilter checks its status so that at most one pass waits
		/// in the queue.
		/// </summary>
		private DispatcherOperation _filterOp;

		/// <summary>
		/// These accessors turn a missing named element into an exception at the point of use.
		/// </summary>
		private TabControl TabControl => _tabControl ?? throw new NullReferenceException();
		private TextBox RefsFilter => _refsFilter ?? throw new NullReferenceException();
		private DataGrid CommandStats => _commandStats ?? throw new NullReferenceException();

		public DiagnosticsForm()
		{
			// Must run first: it creates the named elements that the accessors and the tab restore
			// below depend on.
			InitializeComponent();

			CommandAverageStats = DiagnosticsService.CommandAverageStats;
			TotalMemoryStats = GetStatsString();

			TabControl.SelectedIndex = _tabInd;
		}

		public ObservableCollection<CommandAverageDiagnosticInfo> CommandAverageStats
		{
			get { return (ObservableCollection<CommandAverageDiagnosticInfo>)GetValue(CommandAverageStatsProperty); }
			set { SetValue(CommandAverageStatsProperty, value); }
		}

		public static string Filter { get; set; }

		/// <summary>
		/// Case-insensitive substring test: with Filter "list", "System.Collections.Generic.List`1"
		/// is accepted. A null or empty Filter accepts every name.
		/// </summary>
		public static bool AcceptFilter(string className)
		{
			if (string.IsNullOrEmpty(Filter))
				return true;

			return (className.ToLower().IndexOf(Filter.ToLower()) >= 0);
		}

		public List<RefItem> RootRefs => new List<RefItem>();

		public string TotalMemoryStats
		{
			get { return (string)GetValue(TotalMemoryStatsProperty); }
			set { SetValue(TotalMemoryStatsProperty, value); }
		}

		private void _closeBtn_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			_tabInd = TabControl.SelectedIndex;
		}

		private void ClearRefsButtonClick(object sender, RoutedEventArgs e)
		{
		}

		private void UpdateFilter()
		{
			// A pass that has not completed yet reads Filter when it runs, so it will already see
			// the newest text; queuing another would repeat the work.
			if (_filterOp is { Status: not DispatcherOperationStatus.Completed })
				return;

			var dispatcher = Dispatcher;
			Guard.ThrowIf.Variable.IsNull(dispatcher, nameof(dispatcher));

			// ContextIdle defers the pass until pending input and layout are handled, so a burst
			// of keystrokes leads to one walk of the tree.
			_filterOp = dispatcher.BeginInvoke(
				new Action(() =>
					{
						if (_refsTree == null)
							return;

						foreach (var item in _refsTree.Items)
						{
							if (item is RefItem refItem)
								refItem.UpdateVisibility();
						}
					}), DispatcherPriority.ContextIdle);
		}

		private void _refsFilter_TextChanged(object sender, TextChangedEventArgs e)
		{
			Filter = RefsFilter.Text;
			UpdateFilter();
		}

		public class RefItem : INotifyPropertyChanged
		{
			private string _itemText;

			public string ItemText
			{
				get { return _itemText; }
				set
				{
					_itemText = value;
					Children = GetChildren();
				}
			}

			public Type Type { get; set; }

			/// <summary>
			/// A leaf is visible when its type's full name passes the filter; an item with children
			/// ignores its own name and is visible when any child is.
			/// </summary>
			public bool IsVisible
			{
				get
				{
					if (Children.Count == 0)
						return AcceptFilter(Type.FullName);

					foreach (var child in Children)
					{
						if (child.IsVisible)
							return true;
					}

					return false;
				}
			}

			public int RefCount => 0;

			public List<RefItem> Children { get; private set; }

			private List<RefItem> GetChildren()
			{
				var refs = new List<RefItem>();

				return refs;
			}

			public event PropertyChangedEventHandler PropertyChanged;

			private void InvokePropertyChanged(PropertyChangedEventArgs e)
			{
				PropertyChanged?.Invoke(this, e);
			}

			/// <summary>
			/// Raises IsVisible first so the bound view re-reads it, then recurses only into
			/// visible items, since hidden branches need no refresh; RefCount is raised last.
			/// </summary>
			public void UpdateVisibility()
			{
				InvokePropertyChanged(new PropertyChangedEventArgs("IsVisible"));

				if (IsVisible)
				{
					foreach (var child in Children)
						child.UpdateVisibility();
				}

				InvokePropertyChanged(new PropertyChangedEventArgs("RefCount"));
			}
		}

		#region Methods

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Reapplies a filter kept from an earlier opening of the window.
			if (!string.IsNullOrEmpty(Filter))
				UpdateFilter();

			// Each custom type counter gets three columns in the command grid (plain, mean, max)
			// and one in the average grid.
			foreach (var customTypeRef in CustomTypesRefs)
			{
				CommandStats.Columns.Add(CreateCustomTypeColumn(customTypeRef));
				CommandStats.Columns.Add(CreateCustomTypeColumn(customTypeRef, CustomTypeRefValType.MeanPerformance));
				CommandStats.Columns.Add(CreateCustomTypeColumn(customTypeRef, CustomTypeRefValType.MaxPerformance));

				_commandAverageStats.Columns.Add(CreateCustomTypeColumn(customTypeRef));
			}
		}

		/// <summary>
		/// Binds to a two-argument indexer on the row: for type Foo.Bar and MeanPerformance the
		/// path is "[Foo.Bar, MeanPerformance]" and the header "Bar MeanPerformance".
		/// </summary>
		private DataGridColumn CreateCustomTypeColumn(Type customTypeRefCounter, object par)
		{
			var column = new DataGridTextColumn()
			{
				Binding = new Binding("[" + customTypeRefCounter.FullName + ", " + par + "]"),
				Header = customTypeRefCounter.Name + ' ' + par
			};
			return column;
		}

		private DataGridColumn CreateCustomTypeColumn(Type customTypeRefCounter)
		{
			var column = new DataGridTextColumn()
			{
				Binding = new Binding("[" + customTypeRefCounter.FullName + "]"),
				Header = customTypeRefCounter.Name
			};
			return column;
		}


		#endregion Methods
	}

	internal class DiagnosticsClassConvert : IValueConverter
	{
		public static DiagnosticsClassConvert Instance { get; } = new DiagnosticsClassConvert();

		/// <summary>
		/// Cuts a type name to the part after the last dot before any '['.
		/// "System.Collections.Generic.List`1[System.Int32]" gives "List`1[System.Int32]"; a name
		/// with no dot comes back whole, and so does "Foo[A.B]", whose only dot is inside the
		/// brackets, because the bounded search yields -1.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;
			var name = (string)value;
			var i = name.IndexOf("[");
			if (name.LastIndexOf(".") == -1)
				return name;
			if (i < 0)
				return name.Substring(name.LastIndexOf(".") + 1);
			else
				return name.Substring(name.LastIndexOf(".", i, i) + 1);
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
