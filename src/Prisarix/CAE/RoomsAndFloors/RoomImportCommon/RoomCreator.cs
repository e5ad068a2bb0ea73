/*
 * Brings the room contours on a floor in line with the rooms the user selected from an imported
 * storey. ProcessRooms first sets the floor's height data. For an IAcadContour floor it also
 * adjusts the floor boundary and takes the boundary marker position as the offset for all room
 * vertices. Selected spaces and existing room contours are then paired by UniqId. Pairs with both
 * sides are updated, spaces without a contour become new rooms, and contours without a selected
 * space are deleted.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Interfaces;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomImportCommon
{
    [Component]
    public sealed class RoomCreator : IRoomCreator
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IContourDefineRectZone _contourDefineRectZone;
        private readonly IAdjustFloorBoundaryFromSpaces _floorBoundaryAdjuster;
        private readonly IFloorDataConverter _floorDataConverter;

        private readonly ICursor _cursor;

        public RoomCreator(
            IWoObjectFactory woObjectFactory,
            IContourDefineRectZone contourDefineRectZone,
            IAdjustFloorBoundaryFromSpaces floorBoundaryAdjuster,
            IFloorDataConverter floorDataConverter,
            ICursor cursor
            )
        {
            Guard.ThrowIf.Argument.IsNull(floorDataConverter, nameof(floorDataConverter));
            Guard.ThrowIf.Argument.IsNull(floorBoundaryAdjuster, nameof(floorBoundaryAdjuster));
            Guard.ThrowIf.Argument.IsNull(cursor, nameof(cursor));
            Guard.ThrowIf.Argument.IsNull(contourDefineRectZone, nameof(contourDefineRectZone));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            _woObjectFactory = woObjectFactory;
            _contourDefineRectZone = contourDefineRectZone;
            _floorBoundaryAdjuster = floorBoundaryAdjuster;
            _floorDataConverter = floorDataConverter;
            _cursor = cursor;
        }

        /// <summary>
        /// floor must implement INetObject for the cast below. For a floor that is not an
        /// IAcadContour, the boundary is left as it is and the offset stays the default-constructed
        /// point.
        /// </summary>
        public void ProcessRooms(IBuildingModelFloorContour floor, IImportBuildingUserFilterResult storeyFilterResult)
        {
            _floorDataConverter.SetHeightData(floor, storeyFilterResult);
            var net = ((INetObject)floor).Net;
            var coordPos = new Point3d();
            if (floor is IAcadContour cadFloor)
            {
                _floorBoundaryAdjuster.AdjustFloorBoundary(cadFloor, storeyFilterResult.SelectedRooms, storeyFilterResult.Storey.GraphicObjects);
                coordPos = _floorBoundaryAdjuster.FloorBoundaryMarkerPosition(cadFloor);
            }

            // The wait cursor is held for the whole pairing and update pass and is restored when
            // the using block ends.
            using (_cursor.SetCursor(Cursors.Wait))
            {
                var dictionary = BuildDictionary(floor, storeyFilterResult.SelectedRooms);
                ProcessExistingRooms(dictionary, coordPos);
                ProcessNewRooms(net, dictionary, coordPos);
                // Deletion runs last and only touches contours that have a UniqId but no selected
                // space with the same id.
                ProcessUnexistingRooms(dictionary);
            }
        }

        private void ProcessNewRooms(IAcadNet net, IReadOnlyDictionary<string, SpacePair> dictionary, Point3d coordPos)
        {
            var newPairs = dictionary.Values.Where(pair => pair.RoomContour == null && pair.SpaceView != null);
            foreach (var roomPair in newPairs)
            {
                CreateRoom(net, roomPair.SpaceView, coordPos);
            }
        }

        private void ProcessExistingRooms(IReadOnlyDictionary<string, SpacePair> dictionary, Point3d coordPos)
        {
            var existPairs = dictionary.Values.Where(pair => pair.RoomContour != null && pair.SpaceView != null);
            foreach (var roomPair in existPairs)
            {
                UpdateRoom(roomPair.RoomContour, roomPair.SpaceView, coordPos);
            }
        }

        private void ProcessUnexistingRooms(IReadOnlyDictionary<string, SpacePair> dictionary)
        {
            var deletedPairs = dictionary.Values.Where(pair => pair.RoomContour != null && pair.SpaceView == null);
            foreach (var roomPair in deletedPairs)
            {
                roomPair.RoomContour.Delete();
            }
        }

        /// <summary>
        /// Entries are keyed by UniqId. Spaces and contours with a null or empty id are skipped, so
        /// such contours are never updated or deleted. If two selected spaces share an id, the
        /// later one replaces the earlier in the pair, and the same holds for contours.
        /// </summary>
        private IReadOnlyDictionary<string, SpacePair> BuildDictionary(IAreaContour floor, IReadOnlyList<ISpaceView> filteredSpaces)
        {
            var dictionary = new Dictionary<string, SpacePair>();
            foreach (var space in filteredSpaces)
            {
                if (!string.IsNullOrEmpty(space.UniqId))
                    GetPair(space.UniqId, dictionary).SpaceView = space;
            }
            foreach (var roomContour in floor.AreaObjects.OfType<IRoomContour>())
            {
                if (!string.IsNullOrEmpty(roomContour.UniqId))
                    GetPair(roomContour.UniqId, dictionary).RoomContour = roomContour;
            }
            return dictionary;
        }

        /// <summary>
        /// Returns the pair for the id, adding an empty one first if it is absent, so a space and a
        /// contour with the same id land in the same pair.
        /// </summary>
        private SpacePair GetPair(string uniqId, IDictionary<string, SpacePair> dictionary)
        {
            if (dictionary.TryGetValue(uniqId, out var result))
            {
                return result;
            }

            result = new SpacePair();
            dictionary.Add(uniqId, result);
            return result;
        }

        /// <summary>
        /// A space with no contour points creates nothing. Otherwise each vertex is shifted by the
        /// offset, so (1000,2000,0) with offset (500,0,0) becomes (1500,2000,0). A null result from
        /// the factory also leaves the room uncreated.
        /// </summary>
        private void CreateRoom(IAcadNet net, ISpaceView spaceView, Point3d coordPos)
        {
            if (spaceView.Contour.Count == 0)
            {
                return;
            }
            
            var roomContour = _woObjectFactory.CreateContour<RoomContour, IRoomContour>(net, spaceView.Contour.Select(p => p + coordPos).ToList());

            if (roomContour == null)
                return;

            SetDataToRoom(roomContour, spaceView);
        }

        /// <summary>
        /// Replaces the whole vertex list with the offset space contour. Unlike CreateRoom, an
        /// empty contour is still applied here.
        /// </summary>
        private void UpdateRoom(IRoomContour roomContour, ISpaceView spaceView, Point3d coordPos)
        {
            roomContour.SetVertexArray(spaceView.Contour.Select(p => p + coordPos).ToList());
            SetDataToRoom(roomContour, spaceView);
        }

        /// <summary>
        /// Copies the space data onto the room and saves it, then defines the rectangular zones
        /// automatically and refreshes the view. The circle position moves to the centre of the
        /// zone rectangle only when exactly one rectangle exists; otherwise it keeps its previous
        /// value.
        /// </summary>
        private void SetDataToRoom(IRoomContour roomContour, ISpaceView spaceView)
        {
            roomContour.RoomName = spaceView.Name;
            roomContour.RoomDescription = spaceView.FullName;
            roomContour.RoomHeightMm = spaceView.Height;
            roomContour.UniqId = spaceView.UniqId;
            roomContour.Save();
            _contourDefineRectZone.AutoDefineRectZoneForRoom(roomContour);
            roomContour.UpdateView(false);

            if (roomContour.CountourRectArray.Count == 1)
            {
                roomContour.CirclePos = AcadContour.CalcCenterPoint(roomContour.GetContourRect(0).Vertecies.ToList());
            }
        }

        /// <summary>
        /// There is one entry per UniqId. Either side may be null, and which side is null decides
        /// whether the room is created, updated or deleted.
        /// </summary>
        private sealed class SpacePair
        {
            public IRoomContour RoomContour { get; set; }
        
            public ISpaceView SpaceView { get; set; }
        }
    }
}
