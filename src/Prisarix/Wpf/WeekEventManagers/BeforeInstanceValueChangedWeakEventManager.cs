using System;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Wpf.WeekEventManagers
{
	/// <summary>
	/// Weak subscription to the coming change of the value that a property row shows. The listeners are held weakly, so a subscription does not keep them alive.
	/// </summary>
	public sealed class BeforeInstanceValueChangedWeakEventManager : CwWeakEventManager<PropertyViewModel, EventArgs, ICwWeakEventListener>
	{
		public static void AddListener(PropertyViewModel source, ICwWeakEventListener listener)
		{
			Guard.ThrowIf.Argument.IsNull(source, nameof(source));
			Guard.ThrowIf.Argument.IsNull(listener, nameof(listener));

			GetEventManager<BeforeInstanceValueChangedWeakEventManager>().ProtectedAddListener(source, listener);
		}

		public static void RemoveListener(PropertyViewModel source, ICwWeakEventListener listener)
		{
			if (source == null || listener == null)
			{
				return;
			}

			GetEventManager<BeforeInstanceValueChangedWeakEventManager>().ProtectedRemoveListener(source, listener);
		}

		protected override void StartListening(PropertyViewModel source)
		{
			source.BeforeInstanceValueChanged += Changed;
		}

		protected override void StopListening(PropertyViewModel source)
		{
			source.BeforeInstanceValueChanged -= Changed;
		}

		private void Changed(object sender, EventArgs e)
		{
			DeliverEvent(sender, e ?? EventArgs.Empty);
		}
	}
}
