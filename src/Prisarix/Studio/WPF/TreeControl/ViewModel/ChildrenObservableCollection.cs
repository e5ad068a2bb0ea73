/*
 * Keeps each child's ParentViewModel pointing at the owning composite and lets callers batch
 * change notifications. Adds set the parent link and removes clear it, even while notifications
 * are held back. StartUpdate and EndUpdate nest through a counter. While the counter is above
 * zero, notifications are dropped and a flag records them, and the EndUpdate that brings the
 * counter back to zero raises a single Reset instead.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Prisarix.Studio.WPF.TreeControl.ViewModel;

public class ChildrenObservableCollection : ObservableCollection<ItemViewModel>
{
	private readonly ItemCompositeViewModel _itemCompositeViewModel;
	private int _suppressEvent;
	private bool _raiseCollectionChangedEvent;

	public ChildrenObservableCollection(ItemCompositeViewModel itemCompositeViewModel)
	{
		_itemCompositeViewModel = itemCompositeViewModel;
	}

	public void StartUpdate()
	{
		_suppressEvent++;
	}

	/// <summary>
	/// An EndUpdate call at zero is ignored. For example, two StartUpdate calls followed by one
	/// EndUpdate leave the counter at 1, so nothing is raised until the second EndUpdate.
	/// </summary>
	public void EndUpdate()
	{
		if (_suppressEvent == 0) return;
		_suppressEvent--;
		if (_raiseCollectionChangedEvent && _suppressEvent == 0)
		{
			// This Reset passes back through OnCollectionChanged with the counter at zero, so it
			// reaches listeners.
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
			_raiseCollectionChangedEvent = false;
		}
	}


	#region Overrides of ObservableCollection<ItemViewModel>

	protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
	{
		switch (e.Action)
		{
			case NotifyCollectionChangedAction.Add:
				foreach (object item in e.NewItems)
					((ItemViewModel)item).ParentViewModel = _itemCompositeViewModel;
				goto case NotifyCollectionChangedAction.Replace;
			case NotifyCollectionChangedAction.Remove:
				foreach (object item in e.OldItems)
					((ItemViewModel)item).ParentViewModel = null;
				goto case NotifyCollectionChangedAction.Replace;
			case NotifyCollectionChangedAction.Reset:
				if (e.OldItems != null)
					foreach (object item in e.OldItems)
						((ItemViewModel)item).ParentViewModel = null;
				goto case NotifyCollectionChangedAction.Replace;
			case NotifyCollectionChangedAction.Replace:
			case NotifyCollectionChangedAction.Move:
				if (_suppressEvent == 0)
					base.OnCollectionChanged(e);
				else
					_raiseCollectionChangedEvent = true;
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
	}

	#endregion
}
