/*
 * Checks that each RoomContour lying inside an ScsFloorContour carries the same RoomFloor and
 * BuildingIndex as that floor contour. Each mismatch adds its own error entry. The room itself is
 * counted once: as an error if either value differs, otherwise as a success.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    sealed class WcCheckRoomAndLevelNumbers : CaeBaseCheck
    {
        public WcCheckRoomAndLevelNumbers(IAcadNet net) : base(net)
        {
            Text = WireCommonLocalizationDictionary.WcCheckRoomAndLevelNumbers.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.WcCheckRoomAndLevelNumbersCaption.GetLocalizedString();
        }

        protected override void Check()
        {
            // A room listed in several floor contours is compared, and counted, once for each of
            // them.
            foreach (var contur in AcadNet.GetNodes<ScsFloorContour>())
            {
                foreach (var obj in contur.AreaObjects)
                {
                    // Only RoomContour objects are compared; anything else in the contour is
                    // skipped without being counted.
                    if (!(obj is RoomContour room))
                        continue;

                    // Tracks whether any comparison failed, so a room with both values wrong gets
                    // two error entries but adds only one to CountErrorObject.
                    var isError = false;

                    if (room.RoomFloor != contur.RoomFloor)
                    {
                        var message = string.Format(WireCommonLocalizationDictionary.RoomAndLevelNumberRoomErrorMessage.GetLocalizedString(),
                                                    room.TitleName);
                        var error = new CaeCheckErrorObj(message);
                        error.AddErrorObj(room);
                        ErrorList.Add(error);
                        isError = true;
                    }

                    if (room.BuildingIndex != contur.BuildingIndex)
                    {
                        var message = string.Format(WireCommonLocalizationDictionary.RoomAndLevelNumberLevelErrorMessage.GetLocalizedString(),
                                                    room.TitleName);

                        var error = new CaeCheckErrorObj(message);
                        error.AddErrorObj(room);
                        ErrorList.Add(error);
                        isError = true;
                    }

                    if (isError)
                    {
                        CountErrorObject++;
                    }
                    else
                    {
                        CountSuccObject++;
                    }
                }
            }
        }
    }
}
