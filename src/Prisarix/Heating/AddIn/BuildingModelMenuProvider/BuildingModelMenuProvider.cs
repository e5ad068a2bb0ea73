/*
 * Builds the context-menu commands for floor and building tree nodes that move room data between
 * the building model and Excel. Every click handler first collects the distinct room contours
 * under the selected items through GetRooms. It turns them into HeatingRoomRecord rows with
 * HeatingRoomRecordListHelper and passes those rows to an AdvancedExcelRoomImporter built with the
 * injected directories. Export writes the importer's rows through the shared ExcelGenerator and
 * stops quietly when there are no rooms or no generator. Import runs the importer over the records
 * and then saves each room.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.Heating.AddIn.RoomImporter;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Core;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn.BuildingModelMenuProvider
{
    [Component]
    public class BuildingModelMenuProvider : IBuildingModelMenuProvider
    {
        /// <summary>
        /// Passed to every AdvancedExcelRoomImporter this class creates.
        /// </summary>
        private readonly IDirectories _directories;

        public BuildingModelMenuProvider(IDirectories directories)
        {
            // A null argument fails here at construction, so the handlers below use _directories
            // without checking it.
            Guard.ThrowIf.Argument.IsNull(directories, nameof(directories));

            _directories = directories;
        }

        /// <summary>
        /// Both handlers gather rooms under every selected item, so several selected floors are
        /// exported or imported together in one pass.
        /// </summary>
        public IReadOnlyList<ContextMenuCommandItem> GetFloorCommands()
        {
            return
            [
                new ContextMenuCommandItem(
                    name: "_exportRoomsToExcel",
                    text: PlatformLocalizationDictionary.ExportRoomsToExcel.GetLocalizedString(),
                    clickDelegate: args =>
                    {
                        var rooms = GetRooms(args.Items);

                        // The localized caption of the command also serves as the default file
                        // name given to ExcelGenerator.Write.
                        var fileName = PlatformLocalizationDictionary.ExportRoomsToExcel.GetLocalizedString();
                        ExportToExcel(rooms, fileName);
                    }),
                new ContextMenuCommandItem(
                    name: "_importRoomsFromExcel",
                    text: PlatformLocalizationDictionary.ImportRoomsFromExcel.GetLocalizedString(),
                    clickDelegate: args =>
                    {
                        var rooms = GetRooms(args.Items);
                        ImportFromExcel(rooms);
                    })
            ];
        }

        /// <summary>
        /// The handlers behave the same as the floor commands and differ only in names and
        /// captions. Because GetRooms walks children recursively, a building contributes the rooms
        /// of all its floors.
        /// </summary>
        public IReadOnlyList<ContextMenuCommandItem> GetBuildingCommands()
        {
            return
            [
                new ContextMenuCommandItem(
                    name: "_exportFloorsToExcel",
                    text: PlatformLocalizationDictionary.ExportFloorsToExcel.GetLocalizedString(),
                    clickDelegate: args =>
                    {
                        var rooms = GetRooms(args.Items);
                        var fileName = PlatformLocalizationDictionary.ExportFloorsToExcel.GetLocalizedString();
                        ExportToExcel(rooms, fileName);
                    }),
                new ContextMenuCommandItem(
                    name: "_importFloorsFromExcel",
                    text: PlatformLocalizationDictionary.ImportFloorsFromExcel.GetLocalizedString(),
                    clickDelegate: args =>
                    {
                        var rooms = GetRooms(args.Items);
                        ImportFromExcel(rooms);
                    })
            ];
        }

        private void EditRoomsTemplate()
        {
            var itemType = ItemTypeBuilder.GetItemType(typeof(HeatingRoomRecord));

            new AdvancedExcelRoomImporter(_directories, itemType, new List<HeatingRoomRecord>())
                .ConfigureTemplates();
        }

        private void ImportFromExcel(IReadOnlyList<RoomContour> rooms)
        {
            Guard.ThrowIf.Argument.IsNull(rooms, nameof(rooms));

            // The result holds one record per room, in the same order as the rooms.
            var data = HeatingRoomRecordListHelper.GetHeatingRoomRecordList(rooms);

            var itemType = ItemTypeBuilder.GetItemType(typeof(HeatingRoomRecord));

            new AdvancedExcelRoomImporter(_directories, itemType, data)
                .Import();
            // Each room is saved only after Import has returned, in list order. Null entries are
            // skipped by the conditional call.
            rooms.ForEach(r => r?.Save());
        }

        private void ExportToExcel(IReadOnlyList<RoomContour> rooms, string? defaultFileName = null)
        {
            Guard.ThrowIf.Argument.IsNull(rooms, nameof(rooms));

            var data = HeatingRoomRecordListHelper.GetHeatingRoomRecordList(rooms);

            // With no rooms, the method returns before it builds an importer or touches the
            // generator.
            if (data.Count == 0)
                return;

            // A missing generator also ends the export without an error.
            if (Prisarix.Data.AddIn.ExcelGenerator == null)
                return;

            var itemType = ItemTypeBuilder.GetItemType(typeof(HeatingRoomRecord));

            // Export receives the same list that the importer was constructed with.
            var rows = new AdvancedExcelRoomImporter(_directories, itemType, data)
                .Export(data);
            Prisarix.Data.AddIn.ExcelGenerator.Write(rows, defaultFileName);
        }

        /// <summary>
        /// Only composite items are searched. Each one's contour wrappers are collected at any
        /// depth, and null or non-room contours are dropped by OfType. Distinct then removes
        /// repeats by RoomContour equality. For example, selecting a building together with one of
        /// its floors reaches that floor's rooms twice but returns each room once.
        /// </summary>
        private IReadOnlyList<RoomContour> GetRooms(IReadOnlyList<IItem> itemWrappers)
        {
            Guard.ThrowIf.Argument.IsNull(itemWrappers, nameof(itemWrappers));

            return itemWrappers.OfType<IItemComposite>()
                .SelectMany(i => i.GetChildrenRecursively<BuildingModelContourWrapper>())
                .Select(cw => cw.Contour)
                .OfType<RoomContour>()
                .Distinct()
                .ToList();
        }
    }
}
