/*
 * Contract for placing luminaires. Two overloads fill a whole room contour, one with a WoUgoData
 * argument and one without it. A third fills a single rectangle of the room, described by its
 * CwRoomRectData and AcadCountourRect. Every method takes the lighting item, the room lighting
 * data, the coordinate calculation parameters and a LightingCountType, and returns a bool success
 * flag instead of throwing.
 */
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Electrica.Calc;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.SCS;
using Prisarix.Acad;
using static Prisarix.Acad.AcadContour;

namespace Prisarix.Electrica.Calc
{
    public interface ILightInstaller
    {
        bool InstallLightingsForRoom(RoomContour room,
                                     DbElLighting lighting,
                                     ElLumRoomData roomData,
                                     LightCoordCalcParams lightCoordCalcParams,
                                     LightingCountType lightingCount,
                                     WoUgoData lightingUgo);
        /// <summary>
        /// Same as the overload above but without the WoUgoData argument.
        /// </summary>
        bool InstallLightingsForRoom(RoomContour room,
                                     DbElLighting lighting,
                                     ElLumRoomData roomData,
                                     LightCoordCalcParams lightCoordCalcParams,
                                     LightingCountType lightingCount);
        /// <summary>
        /// Limits placement to one rectangle; rectData and contourRect describe that rectangle
        /// inside room.
        /// </summary>
        bool InstallLightingsForRect(RoomContour room,
                                     DbElLighting lighting,
                                     ElLumRoomData roomData,
                                     CwRoomRectData rectData,
                                     AcadCountourRect contourRect,
                                     LightCoordCalcParams lightCoordCalcParams,
                                     LightingCountType lightingCount);
    }
}
