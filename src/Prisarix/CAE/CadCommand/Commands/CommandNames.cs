/*
 * Holds command names as static strings for net repair and for importing building structure or
 * rooms from IFC, Revit and other sources, so other code can refer to these commands by name.
 */
namespace Prisarix.CAE.CadCommand.Commands
{
  public sealed class CommandNames
  {
    /// <summary>
    /// ремонт распрессовки 
    /// </summary>
    public static string NetRepairCommand = "CW_REPAIR_NET";

    public static string ImportFloorFromIfcCommand = "CW_IFC_BUILDING_STRUCT_IMPORT";

    public static string ImportFloorFromRevitCommand = 
      "CW_REVIT_BUILDING_STRUCT_IMPORT";

    public static string ImportFloorFromRevitPipeCommand =
      "CW_REVIT_BUILDING_STRUCT_IMPORT_FROM_PIPE";

    public static string ImportFloorFromEvosCommand =
      "CW_EVOS_BUILDING_STRUCT_IMPORT";

    public static string ImportRoomsFromEvosCommand =
      "CW_EVOS_ROOM_IMPORT";
  }
}
