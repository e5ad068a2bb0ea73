/*
 * Places work places along the walls of one or more rooms. The public entry point checks that a
 * work place symbol is configured, fills the settings with a count derived from room area and
 * shows them in a dialog. After confirmation, each room has its existing work places deleted and
 * new ones spread over its long wall segments, either all of them or only those roughly parallel
 * to the longer sides of the room's rectangle. Each point is shifted from the wall by the
 * configured offset before the object is created, parameterised and saved. The settings and the
 * list of used points are instance state shared by all steps, and per-room initialisation must run
 * before a room is filled.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.RoomsAndFloors;
using ControlsUi = Prisarix.Controls.UI;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.SCS.ScsContours;
using Prisarix.SCS;
using Prisarix.Studio.WPF.PropertyGrid;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    [Component]
    public sealed class AutoPlaceWpService : IAutoPlaceWpService
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly ICadDocumentScale _cadDocumentScale;
        private readonly ICwsMathServiceSimplified _cwsMathServiceSimplified;
        private readonly IMessageBox _messageBox;
        private readonly IScsWorkPlaceParametersSetter _workPlaceParametersSetter;
        /// <summary>
        /// Owned by the service and kept between calls, so the offset and counts from one run are
        /// shown again in the next dialog.
        /// </summary>
        private readonly Core.Canals.CableCanalService.AutoPlaceWpSettings _settings = new Core.Canals.CableCanalService.AutoPlaceWpSettings();
        /// <summary>
        /// Offset points already used in the room being filled; replaced with an empty list by
        /// InitSettingsForRoom.
        /// </summary>
        private List<Point3d> _engagedPlaces = new List<Point3d>();

        public AutoPlaceWpService(
            IWoObjectFactory woObjectFactory,
            ICadDocumentScale cadDocumentScale,
            ICwsMathServiceSimplified cwsMathServiceSimplified,
            IMessageBox messageBox,
            IScsWorkPlaceParametersSetter workPlaceParametersSetter)
        {
            Guard.ThrowIf.Argument.IsNull(workPlaceParametersSetter, nameof(workPlaceParametersSetter));
            Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            Guard.ThrowIf.Argument.IsNull(cadDocumentScale, nameof(cadDocumentScale));
            Guard.ThrowIf.Argument.IsNull(cwsMathServiceSimplified, nameof(cwsMathServiceSimplified));
            _woObjectFactory = woObjectFactory;
            _cadDocumentScale = cadDocumentScale;
            _cwsMathServiceSimplified = cwsMathServiceSimplified;
            _messageBox = messageBox;
            _workPlaceParametersSetter = workPlaceParametersSetter;
        }

        public void AutoPlaceWpsInRoom(IEnumerable<IRoomContour> rooms, bool placeEvenly)
        {
            // Materialised once so the room sequence is not enumerated several times.
            var roomList = (rooms as IList<IRoomContour>) ?? rooms.ToList();
            if (!roomList.Any())
            {
                return;
            }

            bool placeInMultipleRoom = roomList.Count > 1;
            _settings.MultipleRoomsMode = placeInMultipleRoom;
            // A default symbol value means no work place symbol has been chosen, so nothing can be
            // created.
            if (_settings.WorkPlaceSettings.WorkPlaceUgo.Equals(default(WoUgoData)))
            {
                _messageBox.Show(
                    ObjectLibScsLocalizationDictionary.NoDataAboutWp, PlatformLocalizationDictionary.Error,
                    Prisarix.Platform.PlatformIfaces.MessageBoxButton.OK, Prisarix.Platform.PlatformIfaces.MessageBoxImage.Error);
                return;
            }

            if (!placeInMultipleRoom)
            {
                // In single-room mode the counts are filled before the dialog, so the user sees
                // the calculated count and can edit the actual one.
                InitSettingsForRoom(roomList.FirstOrDefault());
            }
                
            var wnd = new ShowSimpleSettingsForm(_settings);
            var result = wnd.ShowDialog();
            if (result != true)
            {
                return;
            }

            if (!placeInMultipleRoom)
            {
                // Uses the actual count as the user left it in the dialog.
                InstallWorkPlaceInRoom(roomList.FirstOrDefault(), placeEvenly);
                return;
            }

            foreach (var room in roomList)
            {
                // In multi-room mode each room's calculated count overwrites the actual count, so
                // only the offset from the dialog applies to every room.
                InitSettingsForRoom(room);
                InstallWorkPlaceInRoom(room, placeEvenly);
            }
        }

        /// <summary>
        /// Also clears the used points, so a point taken in one room does not block the same
        /// coordinates in the next.
        /// </summary>
        private void InitSettingsForRoom(IRoomContour room)
        {
            _engagedPlaces = new List<Point3d>();
            var scsRoomExtension = room.GetExtension<ScsRoomExtension>();
            // Rounded up: area 30 with 6 per work place gives 5, area 31 gives ceil(5.17) = 6. A
            // zero area per work place with a positive room area gives infinity, and the early
            // return then keeps the previous counts.
            var calculatedCount = Math.Ceiling(room.RoomArea / scsRoomExtension.SquarePerWp);
            if (double.IsInfinity(calculatedCount))
            {
                return;
            }

            _settings.CalculatedCount = (int)calculatedCount;
            _settings.ActualCount = (int)calculatedCount;
        }

        private void InstallWorkPlaceInRoom(IAcadContour room, bool placeEvenly)
        {
            // Existing work places are deleted first, so repeated runs do not stack new ones on
            // top of old ones.
            RemoveExistingWp(room);
            if (placeEvenly)
            {
                PlaceEvenly(room);
            }
            else
            {
                PlaceRect(room);
            }
        }

        private void RemoveExistingWp(IAreaContour room)
        {
            var existWorkPlaces = room.Net.ModelAreaData.GetObjectsInsideArea<ScsWorkPlace>(room, true);
            foreach (var existWorkPlace in existWorkPlaces)
            {
                existWorkPlace.Delete();
            }
        }

        private void PlaceRect(IAcadContour room)
        {
            // The first of the two longer rectangle sides serves as the reference direction for
            // the walls.
            var bigWalls = GetBigWalls(room.GetContourRect(0));
            var copyRoomSegments = new List<Segment>();
            var roomSegments = GetRoomSegments(room);
            foreach (var segment in roomSegments)
            {
                var angle = MathUtils.AngleBetweenVectors(segment.StartPoint - segment.EndPoint,
                    bigWalls[0].StartPoint - bigWalls[0].EndPoint);
                // Keeps segments within 45° of the reference in either direction, because the
                // cosine is taken as an absolute value. At 30° the value is 0.866, which is at
                // least 0.707, so the segment is kept; at 90° the value is 0 and the segment is
                // dropped.
                if (Math.Abs(Math.Cos(angle)) >= Math.Cos(Math.PI / 4))
                {
                    copyRoomSegments.Add(segment);
                }
            }

            if (copyRoomSegments.Any())
            {
                // If no segment is close enough to parallel, the room is left without work places.
                PutWpEvenlyOnSegments(room.Net, room.IsClockwise, copyRoomSegments, _settings.ActualCount, room.AcId.paperId);
            }
        }

        private void CreateWorkPlacesNearWall(IAcadNet net, Segment segment, int wpCount, bool isClockwiseRoom, int paperId)
        {
            // Splits the segment into wpCount + 1 equal steps and uses only the inner points. A
            // 4000-long segment with 3 work places gives points at 1000, 2000 and 3000 from the
            // start, and a count of 0 creates nothing.
            var localDistance = (segment.EndPoint - segment.StartPoint) / (wpCount + 1);
            for (var i = 0; i < wpCount; i++)
            {
                var point = segment.StartPoint + localDistance * (i + 1);
                var workPlace = CreateWpWithShift(net, isClockwiseRoom, segment.StartPoint, point, segment.EndPoint,
                    _settings.WorkPlaceSettings.WorkPlaceUgo, paperId);
                // Parameters are applied before saving, so the stored object already carries them.
                _workPlaceParametersSetter.SetParameters(workPlace, _settings.WorkPlaceSettings);
                workPlace.Save();
            }
        }

        private ScsWorkPlace CreateWpWithShift(IAcadNet net, bool isClockwiseRoom, Point3d p1, Point3d p2, Point3d p3,
            WoUgoData ugoData, int paperId)
        {
            // The offset sign is flipped for counter-clockwise rooms, so the side the points move
            // to depends on the room's winding.
            var offset = isClockwiseRoom ? _settings.Offset : -_settings.Offset;
            _cwsMathServiceSimplified.GetOffsetPoints(out var offsetPoints, offset, new[] { p1, p2, p3 });
            // The middle of the three offset points corresponds to p2; p1 and p3 only give the
            // wall direction.
            var offsetPoint = offsetPoints[1];
            if (!_engagedPlaces.Contains(offsetPoint))
            {
                _engagedPlaces.Add(offsetPoint);
            }
            else
            {
                // If this exact point was already used, the work place falls back to the unshifted
                // point on the wall.
                offsetPoint = p2;
            }

            // The position is divided by the CAD unit size for the paper, converting it to drawing
            // units. The "as" cast yields null if the factory returns another type.
            return _woObjectFactory.CreateObject(net, ugoData, typeof(ScsWorkPlace), offsetPoint / _cadDocumentScale.GetCadUnitSize(paperId)) as ScsWorkPlace;

        }

        private static List<Segment> GetBigWalls(AcadContour.AcadCountourRect rect)
        {
            // Compares side 0-1 with side 1-2; when the lengths are equal, sides 1-2 and 3-0 are
            // chosen.
            var horWallsAreBigger = (rect.Vertecies[0] - rect.Vertecies[1]).Length() >
                                    (rect.Vertecies[1] - rect.Vertecies[2]).Length();
            var result = new List<Segment>();
            if (horWallsAreBigger)
            {
                result.Add(new Segment (rect.Vertecies[0],  rect.Vertecies[1]));
                result.Add(new Segment(rect.Vertecies[2] ,rect.Vertecies[3]));
            }
            else
            {
                result.Add(new Segment ( rect.Vertecies[1] ,rect.Vertecies[2]));
                result.Add(new Segment(rect.Vertecies[3], rect.Vertecies[0]));
            }

            return result;
        }

        private void PlaceEvenly(IAcadContour room)
        {
            var segments = GetRoomSegments(room);
            if (segments.Any())
            {
                PutWpEvenlyOnSegments(room.Net, room.IsClockwise, segments, _settings.ActualCount, room.AcId.paperId);
            }
        }

        private static List<Segment> GetRoomSegments(IAreaContour room)
        {
            var segments = new List<Segment>();
            // Each point is paired with the one before it, so every segment runs from the later
            // point back to the earlier one. Segments no longer than 1000 are skipped as too short
            // for a work place.
            for (var i = 1; i < room.CurvePnts.Count; ++i)
            {
                var seg = new Segment(room.CurvePnts[i], room.CurvePnts[i - 1]);
                if (seg.Length > 1000)
                {
                    segments.Add(seg);
                }
            }

            return segments;
        }

        private void PutWpEvenlyOnSegments(IAcadNet net, bool isClockwiseRoom, IReadOnlyCollection<Segment> segments, int wpToPlace, int paperId)
        {
            // Shares the count out among segments in proportion to their length, longest first,
            // and carries the rounding error forward. With lengths 6000, 3000 and 1000 and 4 work
            // places, the ideal counts 2.4, 1.2 and 0.4 become 2, 1 and 1, for a total of 4.
            // Math.Round rounds halves to even, so 2.5 becomes 2.
            var fullLength = segments.Sum(s1 => s1.Length);
            var currentPlace = wpToPlace;
            var wpOffset = 0.0;
            foreach (var segment in segments.OrderByDescending(s => s.Length))
            {
                // Stops as soon as the budget is used up, so shorter segments may get none.
                if (currentPlace <= 0)
                {
                    return;
                }

                var ideaWpCount = segment.Length / fullLength * wpToPlace;
                var wpCount = (int)Math.Round(ideaWpCount);
                wpOffset += ideaWpCount - wpCount;
                // A segment that rounds to zero is raised to one, and an accumulated error of 0.75
                // or more adds one extra work place; the error is reduced by one in both cases.
                if (wpCount == 0 || wpOffset >= 0.75)
                {
                    wpOffset--;
                    wpCount++;
                }

                // Capped by what is left, so the total never exceeds wpToPlace.
                var wpCountNow = Math.Min(wpCount, currentPlace);
                currentPlace -= wpCountNow;
                CreateWorkPlacesNearWall(net, segment, wpCountNow, isClockwiseRoom, paperId);
            }

            if (currentPlace > 0)
            {
                // Places the remainder over the same segments. Every pass places at least one work
                // place, because the first segment's count is at least one, so the recursion ends.
                PutWpEvenlyOnSegments(net, isClockwiseRoom, segments, currentPlace, paperId);
            }
        }

    }
}
