/*
 * Registers the IFC floor import command. It hands the IFC importer to the shared base, which
 * imports and then sends CW_BM.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces;

namespace Prisarix.CAE.CadCommand.Commands.ImportFloors;

[CadCommand]
public sealed class ImportFloorsFromIfcCommand : ImportFloorsCommand
{
    public ImportFloorsFromIfcCommand(IIfcFloorImporter floorImporter, IAcadCmdService acadArxService) : base(
        floorImporter, acadArxService)
    {
    }

    public override string Name => CommandNames.ImportFloorFromIfcCommand;
}
