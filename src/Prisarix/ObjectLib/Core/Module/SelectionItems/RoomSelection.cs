/*
 * Lets the user pick rooms grouped by building and floor, then shows the chosen rooms in the
 * property grid. Select takes every RoomContour id from the object bank, opens each in a fresh net
 * and files it under its building index and floor number in the sorted dictionaries of the nested
 * Building and Level classes. These are turned into a two-level tree of RecordItem nodes, each
 * carrying the ids of all rooms beneath it. The node the user picks in the selection form decides
 * which ids reach the property grid.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Selection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.Core.Module.SelectionItems;

/// <summary>
///     Класс представляет собой вызов помещения.
/// </summary>
[ComponentAttribute]
public sealed class RoomSelection : CaeSelectionItem
{
    #region Fields (4)

    private readonly IPropertyGridService _propertyGridService;
    private readonly IObjectBankCollection _objectBankCollection;
    private readonly IDialogStack _dialogStack;
    private readonly IAcadNetFactory _netFactory;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    ///     Создает класс.
    /// </summary>
    /// <param name="propertyGridService"></param>
    /// <param name="objectBankCollection"></param>
    /// <param name="dialogStack"></param>
    /// <param name="netFactory"></param>
    public RoomSelection(IPropertyGridService propertyGridService, IObjectBankCollection objectBankCollection, IDialogStack dialogStack, IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(objectBankCollection, nameof(objectBankCollection));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(propertyGridService, nameof(propertyGridService));
        Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
        _propertyGridService = propertyGridService;
        _objectBankCollection = objectBankCollection;
        _dialogStack = dialogStack;
        _netFactory = netFactory;
        Text = WireCommonLocalizationDictionary.Помещения.GetLocalizedString();
    }

    #endregion Constructors

    #region Methods (1)

    // Public Methods (1) 

    /// <summary>
    ///     Выполняет выбор объектов.
    /// </summary>
    public override void Select()
    {
        // A new net is made on each call, so rooms are read as they are at the time of selection.
        var net = _netFactory.NewNet();
        var roomIds = _objectBankCollection.GetObjects(typeof(RoomContour), true);
        // SortedDictionary keeps buildings in ascending index order, and Levels does the same for
        // floors, so the tree lists them sorted whatever order the rooms came in.
        IDictionary<int, Building> buildings = new SortedDictionary<int, Building>();
        foreach (var id in roomIds)
        {
            // Ids that do not open as a RoomContour are skipped rather than failing the whole
            // selection.
            if (net.OpenObject(id) is not RoomContour room)
            {
                continue;
            }

            var index = room.BuildingIndex;
            var level = room.RoomFloor;
            // Buildings and floors are created on the first room that needs them. Example: rooms
            // at (building 2, floor 1), (2, 3) and (2, 1) give one building 2 with floors 1 and 3,
            // floor 1 holding two rooms.
            if (!buildings.ContainsKey(index))
            {
                buildings.Add(index, new Building());
            }

            var building = buildings[index];
            if (!building.Levels.ContainsKey(level))
            {
                building.Levels.Add(level, new Level());
            }

            building.Levels[level].Rooms.Add(room);
        }

        var composite = new ItemCompositeSingleImage(Prisarix.Platform.Images.Folder) { Text = Text };
        foreach (var building in buildings)
        {
            var buildingItem = new MyKeyValuePair
            {
                Name = string.Format(WireCommonLocalizationDictionary.СтроениеМ.GetLocalizedString(), building.Key)
            };
            // The building node carries the ids of every room on all its floors, while each floor
            // node below it carries only that floor's rooms, so picking a building shows more
            // objects than picking a floor.
            buildingItem.List.AddRange(building.Value.GetIds());
            var recordBuilding = new RecordItem(buildingItem, Prisarix.ObjectLib.WireCommon.Db.Images.BuildingSmall);
            composite.Children.Add(recordBuilding);
            foreach (var level in building.Value.Levels)
            {
                var levelItem = new MyKeyValuePair
                {
                    Name = string.Format(ObjectLibCoreLocalizationDictionary.Этаж_0_.GetLocalizedString(), level.Key)
                };
                levelItem.List.AddRange(level.Value.GetIds());
                var recordLevel = new RecordItem(levelItem, Prisarix.ObjectLib.WireCommon.Db.Images.FloorSmall);
                recordBuilding.Children.Add(recordLevel);
            }
        }


        // The selected record is read while the form is still open; the form is disposed before
        // the ids are used.
        RecordItem? recordItem;
        using (var form = new ScsSelectionForm<RecordItem>())
        {
            form.SetData(composite);
            form.ShowDialogOnOwner(_dialogStack);
            recordItem = form.SelectedObject;
        }

        // With no selected record nothing is shown and the property grid is left unchanged.
        if (recordItem is null)
        {
            return;
        }

        var ids = recordItem.ObjList;
        _propertyGridService.ShowPropertyGrid(ids.ToArray());
    }

    #endregion Methods

    #region Nested Classes (2)

    /// <summary>
    ///     Класс представляет собой связку менеджера с комнатами.
    /// </summary>
    private sealed class Building : ItemComposite
    {
        #region Properties (1)

        /// <summary>
        ///     Дает список этажей.
        /// </summary>
        public IDictionary<int, Level> Levels { get; } = new SortedDictionary<int, Level>();

        #endregion Properties

        #region Methods (1)

        // Internal Methods (1) 

        /// <summary>
        ///     Дает идентификаторы объектов, здания.
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<GlobalId> GetIds()
        {
            // Ids are gathered floor by floor in ascending floor order, since Levels is sorted; in
            // Select a building always has at least one floor, so the list is never empty there.
            var ids = new List<GlobalId>();
            foreach (var level in Levels.Values)
            {
                ids.AddRange(level.GetIds());
            }

            return ids;
        }

        #endregion
    }

    /// <summary>
    ///     Класс представляет собой связку менеджера с комнатами для этажей.
    /// </summary>
    private sealed class Level : ItemComposite
    {
        #region Properties (1)

        /// <summary>
        ///     Дает объекты комнат.
        /// </summary>
        public List<RoomContour> Rooms { get; } = new List<RoomContour>();

        #endregion Properties

        #region Methods (1)

        // Internal Methods (1) 

        /// <summary>
        ///     Дает идентификаторы объектов.
        /// </summary>
        /// <returns></returns>
        internal IEnumerable<GlobalId> GetIds()
        {
            // Rooms keep the order in which Select found them, and no duplicate check is made.
            var ids = new List<GlobalId>();
            foreach (var room in Rooms)
            {
                ids.Add(room.AcId);
            }

            return ids;
        }

        #endregion
    }

    #endregion Nested Classes
}
