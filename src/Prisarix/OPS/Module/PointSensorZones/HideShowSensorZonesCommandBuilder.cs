/*
 * Supplies the room-contour context menu with commands that show sensor zones at room,
 * raised-ceiling or raised-floor level, hide them, or auto-detect installation places, and
 * implements the auto-detect command itself. The builder receives each command through its
 * constructor. GetContextMenuCommands decides which commands apply to the selected rooms and wraps
 * them as MenuCommand entries under one shared localized group name. The auto-detect command reads
 * the current selection itself, passes each room contour to the sensor-zone service and then saves
 * the modified objects of that contour's net.
 */
namespace Prisarix.OPS.Module.PointSensorZones
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Acad;
    using Acad.CadCommand;
    using Acad.CadContextMenu;
    using Acad.ObjectService;
    using CAE.RoomsAndFloors;
    using OPS.Localization;
    using OPS.OpsContours;
    using Platform;
    using Platform.Localization;
    using Utils;
    
    /// <summary>
    /// Holds one instance of each command, and every menu built by this class wraps these same
    /// instances.
    /// </summary>
    [CommandBuilder]
    public sealed class HideShowSensorZonesCommandBuilder : ICommandBuilder
    {
        private readonly IOpsShowRoomPointSensorZoneCadCommand 
            _cadShowRoomCommand;

        private readonly IOpsShowCeilPointSensorZoneCadCommand 
            _cadShowCeilCommand;

        private readonly IOpsShowFloorPointSensorZoneCadCommand 
            _cadShowFloorCommand;

        private readonly IOpsHidePointSensorZoneCadCommand 
            _cadHideCommand;

        private readonly IOpsAutoDetectInstallationPlaceCommand _cadAutoDetectInstallationPlaceCommand;


        public HideShowSensorZonesCommandBuilder(IOpsShowRoomPointSensorZoneCadCommand cadShowRoomCommand, IOpsShowCeilPointSensorZoneCadCommand cadShowCeilCommand, IOpsShowFloorPointSensorZoneCadCommand cadShowFloorCommand, IOpsHidePointSensorZoneCadCommand cadHideCommand, IOpsAutoDetectInstallationPlaceCommand cadAutoDetectInstallationPlaceCommand)
        {
            Guard.ThrowIf.Argument.IsNull(cadAutoDetectInstallationPlaceCommand, nameof(cadAutoDetectInstallationPlaceCommand));
            Guard.ThrowIf.Argument.IsNull(cadShowFloorCommand, nameof(cadShowFloorCommand));
            Guard.ThrowIf.Argument.IsNull(cadShowCeilCommand, nameof(cadShowCeilCommand));
            Guard.ThrowIf.Argument.IsNull(cadShowRoomCommand, nameof(cadShowRoomCommand));
            Guard.ThrowIf.Argument.IsNull(cadHideCommand, nameof(cadHideCommand));

            _cadShowRoomCommand = cadShowRoomCommand;
            _cadShowCeilCommand = cadShowCeilCommand;
            _cadShowFloorCommand = cadShowFloorCommand;
            _cadHideCommand = cadHideCommand;
            _cadAutoDetectInstallationPlaceCommand = cadAutoDetectInstallationPlaceCommand;
        }

        public string Name => "HideShowSensorZonesCommandBuilder";
        
        /// <summary>
        /// The room show, hide and auto-detect entries are always offered, while the ceiling and
        /// floor entries depend on every room with an OPS extension having that raised level.
        /// </summary>
        public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
            // Only room contours that carry an OPS extension count here, so other objects and
            // rooms without the extension are ignored.
            var rooms = GetOpsRooms(objects);
            // All is true for an empty list, so when no selected room has an extension both the
            // ceiling and floor entries are offered.
            bool allRoomsHaveCeil = rooms.All(r => r.HasRaisedCeil);
            bool allRoomsHaveFloor = rooms.All(r => r.HasRaisedFloor);
            
            // One localized group label is shared by every entry, so all of them appear under the
            // same heading.
            string commandName = LocalizationManagerExtension
                .GetLocalizedString<PlatformLocalizationDictionary>(PlatformLocalizationDictionary.Служебные);
            
            string cmd1 = LocalizationManagerExtension.GetLocalizedString<OpsCoreLocalizationDictionary>(
                OpsCoreLocalizationDictionary.ОтобразитьЗоныПожарныхДатчиковПомещение);
            var menuCommand1 = new MenuCommand(_cadShowRoomCommand, cmd1, commandName);
            
            string cmd2 = LocalizationManagerExtension.GetLocalizedString<OpsCoreLocalizationDictionary>(
                OpsCoreLocalizationDictionary.ОтобразитьЗоныПожарныхИзвещателейПотолок);
            var menuCommand2 = new MenuCommand(_cadShowCeilCommand, cmd2, commandName);
            
            string cmd3 = LocalizationManagerExtension.GetLocalizedString<OpsCoreLocalizationDictionary>(
                OpsCoreLocalizationDictionary.ОтобразитьЗоныПожарныхИзвещателейПол);
            var menuCommand3 = new MenuCommand(_cadShowFloorCommand, cmd3, commandName);
            
            
            string cmd4 = LocalizationManagerExtension.GetLocalizedString<OpsCoreLocalizationDictionary>(
                OpsCoreLocalizationDictionary.СкрытьЗоныПожарныхИзвещателей);
            var menuCommand4 = new MenuCommand(_cadHideCommand, cmd4, commandName);
            
            
            string cmd5 = LocalizationManagerExtension.GetLocalizedString<OpsCoreLocalizationDictionary>(
                OpsCoreLocalizationDictionary.АвтоматическиОпределитьМестоУстановкиПожарныхИзвещателей);
            var menuCommand5 = new MenuCommand(_cadAutoDetectInstallationPlaceCommand, cmd5, commandName);

            // Entries are ordered as room show, then ceiling and floor where they apply, then hide
            // and auto-detect last.
            var menuCommands = new List<MenuCommand>
            {
                menuCommand1
            };
            if (allRoomsHaveCeil)
            {
                menuCommands.Add(menuCommand2);
            }

            if (allRoomsHaveFloor)
            {
                menuCommands.Add(menuCommand3);
            }
            menuCommands.Add(menuCommand4);
            menuCommands.Add(menuCommand5);
            return menuCommands;
        }

        /// <summary>
        /// Takes the OPS extension from each room contour and drops contours whose extension lookup
        /// returns null.
        /// </summary>
        private IReadOnlyList<IOpsRoomExtension> GetOpsRooms(
            ReadOnlyCollection<IAcadObject> objects)
        {
            return objects
                .OfType<IRoomContour>()
                .Select(r => r.GetExtension<IOpsRoomExtension>())
                .Where(x => (x != null)).ToList();
        }

        /// <summary>
        /// Accepts the selection only when every object is a room contour, and an empty collection
        /// also passes because All is true when there are no elements.
        /// </summary>
        public bool Support(ReadOnlyCollection<IAcadObject> objects)
        {
            return objects.All(x => x is IRoomContour);
        }
    }

    /// <summary>
    /// Context-menu command that fills in sensor installation places for the selected rooms.
    /// </summary>
    [CadCommand]
    public sealed class OpsAutoDetectInstallationPlaceCommand : IOpsAutoDetectInstallationPlaceCommand
    {
        private readonly ICadOpenService _openService;

        private readonly IOpsFirePointSensorZoneService
            _firePointSensorZoneService;

        public OpsAutoDetectInstallationPlaceCommand(ICadOpenService openService, IOpsFirePointSensorZoneService firePointSensorZoneService)
        {
            Guard.ThrowIf.Argument.IsNull(firePointSensorZoneService, nameof(firePointSensorZoneService));
            Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
            _openService = openService;
            _firePointSensorZoneService = firePointSensorZoneService;
        }


        public string Group => "CONTEXT_MENU_COMMANDS";
        
        public string Name => "OPS_AUTO_DETECT_FIRE_SENSORS_INST_PLACE";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.TransactionalAcrossCommand;

        /// <summary>
        /// Works on the current selection rather than on arguments, so any non-room objects in the
        /// selection are skipped.
        /// </summary>
        public void Invoke()
        {
            var contours = _openService
                .GetSelectedAcadObjects()
                .OfType<IRoomContour>();
            Guard.ThrowIf.Variable.IsNull(contours, nameof(contours));
            
            foreach (var contour in contours)
            {
                AutoDetectSensorInstallationPlaces(contour);
            }
        }
        
        /// <summary>
        /// Saving follows detection for each room in turn, so the save for a contour's net comes
        /// after the service has processed that contour.
        /// </summary>
        private void AutoDetectSensorInstallationPlaces(IRoomContour contour)
        {
            _firePointSensorZoneService.AutoDetectSensorsInstallationPlaces(contour);
            contour.Net.ModelObjects
                .SaveMeModifiedObjects();
        }
    }

}
