/*
 * Supplies the CAD application's window handle by asking the engineering project service for it.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.Acad.Module
{
	/// <summary>
	/// Предоставляет хэндл окна CAD-приложения.
	/// </summary>
	[Component]
	internal sealed class CadHandleProvider : IApplicationHandleProvider
	{
		public CadHandleProvider(IEngProjectService engProjectService)
		{
			Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));

			_engProjectService = engProjectService;
		}

		/// <summary>
		/// Получить хэндл программы.
		/// </summary>
		public IntPtr GetHandle()
		{
			// The handle comes from the project service on every call; nothing is cached here.
			return _engProjectService.GetCadWindowHandle();
		}

		readonly IEngProjectService _engProjectService;
	}
}
