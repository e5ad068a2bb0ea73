/*
 * Registers the floor import command that uses the Revit pipe importer. It hands that importer to
 * the shared base, which imports and then sends CW_BM.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;

namespace Prisarix.CAE.CadCommand.Commands.ImportFloors;

[CadCommand]
public sealed class ImportFloorsFromRevitPipeCommand : ImportFloorsCommand
{
    public ImportFloorsFromRevitPipeCommand(IRevitFloorFromPipeImporter floorImporter, IAcadCmdService acadArxService) : base(
        floorImporter, acadArxService)
    {
    }

    public override string Name => CommandNames.ImportFloorFromRevitPipeCommand;
}
