/*
 * Builds room contours on the drawing from points the user picks inside closed regions, and
 * manages the door templates used along the way. CreateRoom loads the saved templates. For each
 * picked point it gets the bounding segments from the draw manager, converts and simplifies them,
 * cuts door shapes out of them with every template in four orientations, and creates the contour
 * through the base class. CreateDoorTemplate turns a picked polyline into a template, which
 * SaveTemplates and LoadDoorTemplates persist through the serializator. GetAllRoomsFromCurrentPage
 * reads existing rooms of a type from the current page, and UpdateGeometry replaces a room's
 * vertices with new bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.Dto;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE.Contours;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.DoorTemplateSerialization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using static Prisarix.Studio.CollectionUtills;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using ContourSegment = Prisarix.Acad.Interop.Dto.ContourSegment;
using ContourSegmentElement = Prisarix.Acad.ContourSegmentElement;

namespace Prisarix.CAE.RoomsAndFloors
{
    [Component]
    public sealed class RoomContourCreator : BaseContourCreator, IRoomContourCreator
    {
        private readonly IUgoTypes _ugoTypes;
        private readonly ICommonSystemSettings _systemSettingsService;
        private readonly IPropertyGridService _propertyGridService;
        private readonly IDoorTemplateSerializator _doorTemplateSerializator;
        private readonly IWoBankCollection _bankCollectionService;
        private readonly IScaledSelectionService _acadServicesScaledSelection;
        private readonly IWoFactory _acadServicesWoFactory;
        private readonly IEngProjectService _engProjectService;
        private readonly IMessageBox _messageBox;
        private readonly ICwCadDrawManager _cwCadDrawManager;

        public RoomContourCreator(IUgoTypes ugoTypes,
            ICommonSystemSettings systemSettingsService,
            IPropertyGridService propertyGridService,
            IWoObjectFactory woObjectFactory,
            IAcadNetFactory acadNetFactory,
            IDoorTemplateSerializator doorTemplateSerializator,
            IWoBankCollection bankCollectionService,
            IScaledSelectionService acadServicesScaledSelection,
            ICwCadDrawManager cwCadDrawManager,
            IWoFactory acadServicesWoFactory,
            IAcadDBSetter databaseSetterService,
            IEngProjectService engProjectService,
            ICadScaleService cadScaleService,
            IMessageBox messageBox)
            : base(databaseSetterService, cadScaleService, woObjectFactory, acadNetFactory)
        {
            // Every dependency is checked before any field is assigned, so a missing service fails
            // at construction rather than partway through a command.
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(ugoTypes, "ugoTypes");
            Guard.ThrowIf.Argument.IsNull(systemSettingsService, "systemSettingsService");
            Guard.ThrowIf.Argument.IsNull(propertyGridService, "propertyGridService");
            Guard.ThrowIf.Argument.IsNull(doorTemplateSerializator, "doorTemplateSerializator");
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, "bankCollectionService");
            Guard.ThrowIf.Argument.IsNull(acadServicesScaledSelection, "acadServicesScaledSelection");
            Guard.ThrowIf.Argument.IsNull(cwCadDrawManager, "cwCadDrawManager");
            Guard.ThrowIf.Argument.IsNull(acadServicesWoFactory, "acadServicesWoFactory");
            Guard.ThrowIf.Argument.IsNull(engProjectService, "engProjectService");

            _ugoTypes = ugoTypes;
            _systemSettingsService = systemSettingsService;
            _propertyGridService = propertyGridService;
            _doorTemplateSerializator = doorTemplateSerializator;
            _bankCollectionService = bankCollectionService;
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _cwCadDrawManager = cwCadDrawManager;
            _acadServicesWoFactory = acadServicesWoFactory;
            _engProjectService = engProjectService;
            _messageBox = messageBox;
        }

        public void CreateRoom<T>() where T : class, IRoomContour
        {
            var templates = LoadDoorTemplates();
            // Sorts by descending segment count, so templates with more segments are cut first;
            // templates of 8, 4 and 6 segments are applied in the order 8, 6, 4.
            templates.InsertionSort((template1, template2) => template2.ContourSegments.Count.CompareTo(template1.ContourSegments.Count));
            Point3d userPoint = new Point3d();
            ContourSegment[] selectedBounds = null;
            // Picking and creating repeat until SelectUserPoint returns anything other than
            // Succeeded; a failure inside one pass only moves on to the next pick, so one bad
            // region does not end the command.
            while (_acadServicesScaledSelection.SelectUserPoint(out userPoint, false, CaeProjectLocalizationDictionary.УкажитеТочкуВнутриПомещения.GetLocalizedString()) == ErrCode.Succeeded)
            {
                _cwCadDrawManager.GetBounds(out selectedBounds, userPoint);
                // When no bounds are found around the point, the user is asked for a point again
                // without any message.
                if (selectedBounds == null)
                {
                    continue;
                }
                var contourSegments = ToContourSegmentElements(selectedBounds);
                // The bounds can collapse to nothing once redundant points are removed; that case
                // shows the warning instead of trying to build a contour.
                contourSegments = RemoveRedundantPoints(contourSegments);
                if (contourSegments.Count == 0)
                {
                    ShowCantCreateRoomMessage();
                    continue;
                }

                // Changes contourSegments in place, so the contour is built from bounds that
                // already have the door openings cut.
                CutDoors(contourSegments, templates);

                T createdContour = default;
                // Any exception from creation shows the same warning and leaves createdContour at
                // its default null, which the check below turns into a new pick.
                try
                {
                    createdContour = (T) CreateContourByBounds<T>(contourSegments);
                }
                catch (Exception)
                {
                    ShowCantCreateRoomMessage();
                }

                if (createdContour == null)
                {
                    continue;
                }
                // A contour whose AcId is null is skipped as if nothing was created, and no
                // property grid is shown for it.
                if (createdContour.AcId.IsNull)
                {
                    continue;
                }

                // The property grid opens only when the system setting asks for it, once for each
                // room created.
                if (_systemSettingsService.SystemSettings.IsShowPropPageOnCreateRoomContour)
                {
                    _propertyGridService.ShowPropertyGrid(createdContour);
                }
            }
        }

        /// <summary>
        /// This warning is shown both when the simplified bounds are empty and when contour
        /// creation throws.
        /// </summary>
        private void ShowCantCreateRoomMessage()
        {
            _messageBox.Show(CaeProjectLocalizationDictionary.НеУдалосьСоздатьПомещение_УкажитеТочкуВнутриЗамкнутойОбласти_Убедитесь_ЧтоОбластьПолностьюНаходитсяВЗонеВидимостиЭкрана_.GetLocalizedString(),
                CaeProjectLocalizationDictionary.СозданиеПомещения.GetLocalizedString(), MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Lets the user pick a polyline and turns it into a template; returns null when no
        /// segments come back, or when fewer than 3 remain after redundant points are removed.
        /// </summary>
        public DoorTemplate CreateDoorTemplate()
        {
            GlobalId templateEntity = _acadServicesScaledSelection.SelectEntity(CaeProjectLocalizationDictionary.УкажитеШаблонДвери.GetLocalizedString());
            ObjectId objId = _acadServicesWoFactory.GetIdByHandle(templateEntity.handle);
            _cwCadDrawManager.GetPolylineSegments(out ContourSegment[] contourSegment, objId);
            if (contourSegment == null)
            {
                return null;
            }
            List<ContourSegmentElement> segments = ToContourSegmentElements(contourSegment);
            segments = RemoveRedundantPoints(segments);
            return segments.Count < 3 ? null : new DoorTemplate(segments);
        }

        /// <summary>
        /// A null list is rejected before anything is serialized; otherwise the whole list is
        /// passed to the serializator.
        /// </summary>
        public void SaveTemplates(List<DoorTemplate> templates)
        {
            Guard.ThrowIf.Argument.IsNull(templates, nameof(templates));

            _doorTemplateSerializator.Serialize(templates);
        }

        /// <summary>
        /// Returns whatever the serializator yields; CreateRoom sorts this list in place.
        /// </summary>
        public List<DoorTemplate> LoadDoorTemplates()
        {
            return _doorTemplateSerializator.Deserialize();
        }

        /// <summary>
        /// Hides the base CreateContour and creates a contour of type T on a newly created net,
        /// returning it as IRoomContour.
        /// </summary>
        public new IRoomContour CreateContour<T>() where T : class, IRoomContour
        {
            return (IRoomContour) WoObjectFactory.CreateContour<T>(AcadNetFactory.NewNet());
        }

        /// <summary>
        /// Applies each template in four orientations: as stored, mirrored in Y, mirrored in X, and
        /// mirrored in X then Y. Every Cut works on the same list, so later cuts see the segments
        /// left by earlier ones, which is why the template order set in CreateRoom matters.
        /// </summary>
        private void CutDoors(List<ContourSegmentElement> segments, List<DoorTemplate> templates)
        {
            foreach (var template in templates)
            {
                //Вертикальная дверь
                var doorTemplateProcessor = new DoorTemplateProcessor(template);
                doorTemplateProcessor.Cut(segments);

                //Вертикальная дверь по вертикальной линии
                var yMirror = template.CreateYMirror();
                doorTemplateProcessor = new DoorTemplateProcessor(yMirror);
                doorTemplateProcessor.Cut(segments);

                //Горизонтальная дверь
                var xMirror = template.CreateXMirror();
                doorTemplateProcessor = new DoorTemplateProcessor(xMirror);
                doorTemplateProcessor.Cut(segments);

                //Горизонтальная дверь по вертикальной линии
                var yMirrorX = xMirror.CreateYMirror();
                doorTemplateProcessor = new DoorTemplateProcessor(yMirrorX);
                doorTemplateProcessor.Cut(segments);
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the current page is not in the project or the
        /// bank holds no objects of T's type on the current paper.
        /// </summary>
        public List<RoomContour> GetAllRoomsFromCurrentPage<T>()
        {
            var rooms = new List<RoomContour>();
            if (!_engProjectService.isCurrentPageInProject())
            {
                return rooms;
            }
            int roomTypeId = _ugoTypes.GetTypeId(typeof(T));
            // The bank is loaded before it is asked for the current paper's objects of the room
            // type.
            _bankCollectionService.LoadBank();
            _bankCollectionService.GetPaperColl(out GlobalId[] globalIds, roomTypeId, DatabaseSetterService.GetCurrentPaperId());
            if (globalIds == null)
            {
                return rooms;
            }
            if (globalIds.Length == 0)
            {
                return rooms;
            }
            var net = AcadNetFactory.NewNet();
            // Every id is opened on one shared net. OfType drops objects that are not RoomContour
            // instances, so the result can be shorter than globalIds.
            rooms = globalIds.Select((globalId) => net.OpenObject(globalId)).OfType<RoomContour>().ToList();
            return rooms;
        }

        /// <summary>
        /// Replaces all of the room's vertices with the points of bounds while keeping the same
        /// room object.
        /// </summary>
        public void UpdateGeometry(IRoomContour room, IReadOnlyList<ContourSegmentElement> bounds)
        {
            Guard.ThrowIf.Argument.IsNull(room, nameof(room));
            Guard.ThrowIf.Argument.IsNull(bounds, nameof(bounds));

            List<Point3d> roomGeometry = GetPoints(bounds);
            int curveCount = room.CurvePnts.Count;
            // New points are appended after the existing curveCount vertices before any old vertex
            // is removed, so the room never has zero vertices between the two loops.
            for (int i = 0; i < roomGeometry.Count; i++)
            {
                room.AddVertex(i + curveCount, roomGeometry[i]);
            }
            // Removing index 0 curveCount times drops exactly the old vertices, because each
            // removal shifts the rest down. With 4 old and 3 new points the room first holds 7
            // vertices, then only the 3 new ones at indices 0 to 2.
            for (int i = 0; i < curveCount; i++)
            {
                room.RemoveVertex(0);
            }

            // Only when the room has exactly one rectangle is it removed and redefined from the
            // new geometry, and CirclePos moves to that rectangle's center. If DefineRectangle
            // returns null, the rectangle stays removed and CirclePos keeps its old value.
            if (room.CountourRectArray.Count == 1)
            {
                room.RemRect(0);
                List<Point3d> rectPoints = DefineRectangle(room);
                if (rectPoints != null)
                {
                    room.CirclePos = AcadContour.CalcCenterPoint(rectPoints);
                }
            }
        }
    }
}
