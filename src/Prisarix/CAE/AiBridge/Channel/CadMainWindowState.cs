using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using static Prisarix.Guard.ThrowIf;
using System;
using System.Runtime.InteropServices;

namespace Prisarix.CAE.AiBridge.Channel;

/// <summary>
/// Whether the host window of evviVel accepts commands: the native check of the window being enabled.
/// </summary>
[Component]
public sealed class CadMainWindowState : IMainWindowState
{
	/// <summary>
	/// The handle is asked for again on every read of IsEnabled, so a window recreated by the host
	/// is still the one checked.
	/// </summary>
	private readonly Acad.Interop.NativeComponent.IEngProjectService _engProjectService;

	[DllImport("user32.dll")]
	[return: MarshalAs(UnmanagedType.Bool)]
	private static extern bool IsWindowEnabled(nint hWnd);

	public CadMainWindowState(Acad.Interop.NativeComponent.IEngProjectService engProjectService)
	{
		Argument.IsNull(engProjectService);

		_engProjectService = engProjectService;
	}

	/// <summary>
	/// A disabled host window usually means a modal dialog is open, and then the host should not be
	/// given work.
	/// </summary>
	public bool IsEnabled => IsWindowEnabled(_engProjectService.GetCadWindowHandle());
}
