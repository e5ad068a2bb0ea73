/*
 * Reports object-container contours that belong to no ScsFloorContour. GetRoomContours returns the
 * rooms left after removing each one found among some floor contour's AreaObjects. Through its out
 * parameter it also gives the total before removal. Check turns the difference into the success
 * count and raises one error per leftover room.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    sealed class WcCheckRoomConnectedToFloor : CaeBaseCheck
    {
        public WcCheckRoomConnectedToFloor(IAcadNet net) : base(net)
        {
            Text = WireCommonLocalizationDictionary.WcCheckRoomConnectedWithFloor.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.WcCheckRoomConnectedWithFloorCaption.GetLocalizedString();
        }

        protected override void Check()
        {
            var rooms = GetRoomContours(out var roomsCount);

            if (rooms.Count == 0)
            {
                CountSuccObject = roomsCount;
                return;
            }

            // Example: 5 rooms with 3 of them on a floor leaves 2 errors and gives 3 successes.
            CountSuccObject = roomsCount - rooms.Count;

            foreach (var room in rooms)
            {
                // The message is built from the room's Number rather than its TitleName.
                var message = string.Format(WireCommonLocalizationDictionary.RoomConnectedWithFloorErrorMessage.GetLocalizedString(), room.Number);

                var error = new CaeCheckErrorObj(message);
                error.AddErrorObj(room);
                ErrorList.Add(error);

                CountErrorObject++;
            }
        }

        private IReadOnlyList<IObjectContainerContour> GetRoomContours(out int roomsCount)
        {
            var rooms = AcadNet.GetNodes<IObjectContainerContour>().ToList();

            // Captured before removal so the caller can derive how many rooms were matched to a
            // floor.
            roomsCount = rooms.Count;

            foreach (var floorContour in AcadNet.GetNodes<ScsFloorContour>())
            {
                foreach (var obj in floorContour.AreaObjects.OfType<IObjectContainerContour>())
                {
                    rooms.Remove(obj);
                }
            }

            return rooms;
        }
    }
}
