/*
 * Exposes the CAD window handle as the main window handle and turns any failure to get it into
 * IntPtr.Zero.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
internal sealed class MainWindowService :
	IMainWindow
{
	private readonly IEngProjectService _engProjectService;

	public MainWindowService(IEngProjectService engProjectService)
	{
		Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
		_engProjectService = engProjectService;
	}

	#region IMainWindow

	public IntPtr Handle
	{
		get
		{
			// Any exception from the project service is swallowed, so callers must treat
			// IntPtr.Zero as meaning no window.
			try
			{
				return _engProjectService.GetCadWindowHandle();
			}
			catch (Exception)
			{
				return IntPtr.Zero;
			}
		}
	}

	#endregion
}
