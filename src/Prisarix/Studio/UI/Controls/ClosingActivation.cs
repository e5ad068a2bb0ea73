using System;
using System.ComponentModel;
using System.Windows;
using Prisarix.Common.Guard;

namespace Prisarix.Studio.UI.Controls
{
	/// <summary>
	/// Once a close is under way and not cancelled, activation messages to the window are marked
	/// handled.
	/// </summary>
	internal sealed class ClosingActivation
	{
		public ClosingActivation(Window window)
		{
			Guard.ThrowIf.Argument.IsNull(window, nameof(window));

			// A later handler may still cancel, so the cancel state is read from the event
			// arguments when a message arrives.
			window.Closing += delegate(object _, CancelEventArgs e) { _closingArgs = e; };
		}


		public IntPtr Hook(IntPtr _, int msg, IntPtr wParam, IntPtr __, ref bool handled)
		{
			// The low word holds the activation state; any nonzero value means the window is being
			// activated.
			if ((msg == WM_ACTIVATE) && _closingArgs is { Cancel: false } && ((wParam.ToInt64() & ActivationMask) != 0))
			{
				handled = true;
			}

			return IntPtr.Zero;
		}


		private const int WM_ACTIVATE = 0x0006;
		private const int WA_INACTIVE = 0x0000;
		private const long ActivationMask = 0xFFFF;

		private CancelEventArgs _closingArgs;
	}
}
