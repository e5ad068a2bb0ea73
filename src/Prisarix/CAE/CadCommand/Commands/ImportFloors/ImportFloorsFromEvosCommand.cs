/*
 * Base for the floor import commands, plus the Evos variant. Invoke runs the injected importer and
 * then sends CW_BM to the CAD command line. Each subclass supplies only its importer interface and
 * its command name.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.CadCommand;
using Prisarix.CAE.RoomsAndFloors.EvosRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;

namespace Prisarix.CAE.CadCommand.Commands.ImportFloors;

public abstract class ImportFloorsCommand : ICadCommand
{
    private readonly IFloorImporter _floorImporter;
    private readonly IAcadCmdService _acadArxService;
    public abstract string Name { get; }

    protected ImportFloorsCommand(IFloorImporter floorImporter,
        IAcadCmdService acadArxService)
    {
        Guard.ThrowIf.Argument.IsNull(floorImporter, nameof(floorImporter));
        Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));

        _floorImporter = floorImporter;
        _acadArxService = acadArxService;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Transaction;

    /// <summary>
    /// The trailing newline ends the command-line entry, so CW_BM is submitted after the import
    /// call returns.
    /// </summary>
    public void Invoke()
    {
        _floorImporter.ImportFloors();
        _acadArxService.SendStringToExecute("CW_BM\n");
    }
}


/// <summary>
/// Registered through the attribute. It differs from the base only in the Evos importer it takes
/// and its Name.
/// </summary>
[CadCommand]
public sealed class ImportFloorsFromEvosCommand : ImportFloorsCommand
{
    public ImportFloorsFromEvosCommand(IEvosFloorImporter floorImporter, IAcadCmdService acadArxService) : base(
        floorImporter, acadArxService)
    {
    }

    public override string Name => CommandNames.ImportFloorFromEvosCommand;
}
