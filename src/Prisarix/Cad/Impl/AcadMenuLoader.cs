/*
 * Loads this application part's menu file into the CAD host once a document opens. Initialize
 * subscribes LoadMenu to FirstDocToBeOpened on the shared event service. When that event fires,
 * LoadMenu combines the global menu folder with the file name from the application information. It
 * then passes that path, together with the menu group and main toolbar names, to a native loader
 * in CwWoEngine.dll.
 */
using System.Runtime.InteropServices;
using Prisarix.Acad;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.Application;
using Prisarix.Platform.Platform;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl;

/// <summary>
/// Компонент контрол ленточного меню в CAD-платформе.
/// </summary>
[CadDependency(CadPlatform.Cad2025II)]
[Component]
public sealed class AcadMenuLoader : CwComponent
{
    /// <summary>
    /// All three strings are marshalled as UTF-16 wide strings over a cdecl call.
    /// </summary>
    [DllImport("CwWoEngine.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
    private static extern void IWsMenuLoader_loadMenu(
        [MarshalAs(UnmanagedType.LPWStr)] string menuPath,
        [MarshalAs(UnmanagedType.LPWStr)] string menuGroupName,
        [MarshalAs(UnmanagedType.LPWStr)] string menuMainToolbarName
    );
    
    private readonly IPartOfApplicationInformation _partOfApplicationInformation;
    private readonly IGlobVarsService _globVarsService;
    private readonly IAcadAppEventService _acadAppEventService;

    public AcadMenuLoader(
        IPartOfApplicationInformation partOfApplicationInformation,
        IGlobVarsService globVarsService,
        IAcadAppEventService acadAppEventService
    )
    {
        Guard.ThrowIf.Argument.IsNull(partOfApplicationInformation);
        Guard.ThrowIf.Argument.IsNull(globVarsService);
        Guard.ThrowIf.Argument.IsNull(acadAppEventService);
        
        _partOfApplicationInformation = partOfApplicationInformation;
        _globVarsService = globVarsService;
        _acadAppEventService = acadAppEventService;
    }

    /// <inheritdoc/>
    public override void Initialize()
    {
        // LoadMenu runs each time this event is raised, and nothing here unsubscribes it.
        _acadAppEventService.FirstDocToBeOpened += LoadMenu;
    }

    private void LoadMenu()
    {
        // Only Cad2024 takes CuiFileName; every other platform value takes CuixFileName.
        var menuPath = CwPlatform.CadPlatform == CadPlatform.Cad2024
            ? PathCombiner.Combine(_globVarsService.MenuPath, _partOfApplicationInformation.CuiFileName)
            : PathCombiner.Combine(_globVarsService.MenuPath, _partOfApplicationInformation.CuixFileName);
        
        // The group and toolbar names come unchanged from the application information.
        IWsMenuLoader_loadMenu(menuPath, _partOfApplicationInformation.MenuGroupName, _partOfApplicationInformation.MenuMainToolbarName);
    }
}
