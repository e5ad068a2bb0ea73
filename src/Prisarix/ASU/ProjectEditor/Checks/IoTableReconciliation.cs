using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Windows.Input;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.Platform.UI.Commands;

namespace Prisarix.ASU.ProjectEditor.Checks
{
	/// <summary>
	/// Switching the layout against a compiled IO table on and off. While anything is
	/// loaded, <see cref="ReconcileCommand"/> lets the table go; while nothing is, it
	/// offers a table to load.
	/// </summary>
	public sealed class IoTableReconciliation : IFaultSearch
	{
		private readonly IReconciliationDialogs _dialogs;
		private readonly IIoTableReader _tables;
		/// <summary>
		/// Null while no table is loaded; IsOn depends on this.
		/// </summary>
		private IProjectReconciliation? _reconciliation;

		public IoTableReconciliation(IReconciliationDialogs dialogs, IIoTableReader tables)
		{
			Guard.ThrowIf.Argument.IsNull(dialogs);
			Guard.ThrowIf.Argument.IsNull(tables);

			_dialogs = dialogs;
			_tables = tables;
			// The command is always enabled; Toggle decides whether to load or drop.
			ReconcileCommand = new RelayCommand (_ => Toggle (), null);
		}

		/// <summary>
		/// The menu item that loads or drops the reconciliation.
		/// </summary>
		/// <value>The value is never <see langword="null"/>.</value>
		public ICommand ReconcileCommand { get; }

		/// <summary>
		/// Whether a table is loaded.
		/// </summary>
		public bool IsOn { get => _reconciliation is not null; }

		/// <see cref="IFaultSearch.Switched"/>
		public event EventHandler? Switched;

		/// <see cref="IFaultSearch.PropertyChanged"/>
		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// Loads <paramref name="reconciliation"/>, <see langword="null"/> dropping the one loaded.
		/// </summary>
		public void Reconcile(IProjectReconciliation? reconciliation)
		{
			_reconciliation = reconciliation;

			// Switched is raised before PropertyChanged, and both are raised even when the same
			// value is set again.
			Switched?.Invoke (this, EventArgs.Empty);
			PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (nameof (IsOn)));
		}

		/// <see cref="IFaultSearch.Find"/>
		public ImmutableArray<FaultRow> Find(CheckedProject project)
		{
			Guard.ThrowIf.Argument.IsNull(project);

			// With no table loaded, the search finds nothing instead of failing.
			return _reconciliation?.Find (project) ?? ImmutableArray<FaultRow>.Empty;
		}

		private void Toggle()
		{
			// When a table is on, the whole branch is skipped and the table is dropped.
			if (!IsOn)
			{
				string? path = _dialogs.PickIoTable ();
				if (path is not null)
				{
					ReconciliationReading reading = _tables.ReadIoTable (path);

					if (reading.Reconciliation is { } reconciliation)
					{
						Reconcile (reconciliation);
						return;
					}

					/* A table that would not read is reported, and the reconciliation dropped. */
					_dialogs.ShowWarning (reading.Problem);
				}
			}

			// Reached on cancel, on a failed read, and when turning off, so each of these ends
			// with nothing loaded.
			Reconcile (null);
		}
	}
}
