/*
 * Registers the Revit floor import command. It hands the Revit importer to the shared base, which
 * imports and then sends CW_BM.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;

namespace Prisarix.CAE.CadCommand.Commands.ImportFloors;

[CadCommand]
public sealed class ImportFloorsFromRevitCommand : ImportFloorsCommand
{
    public ImportFloorsFromRevitCommand(IRevitFloorImporter floorImporter, IAcadCmdService acadArxService) : base(
        floorImporter, acadArxService)
    {
    }

    public override string Name => CommandNames.ImportFloorFromRevitCommand;
}
