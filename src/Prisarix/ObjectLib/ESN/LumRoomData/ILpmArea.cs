/*
 * ILpmAreaCore gives a lighting area's description, heights in millimetres, contour and contour
 * id, and calculation data. ILpmArea adds room data and two obsolete heights without the Mm
 * suffix.
 */
using Prisarix.Acad;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    public interface ILpmArea: ILpmAreaCore
    {
        [System.Obsolete]
        double LpmAreaHeight { get; }

        [System.Obsolete]
        double WorkSurfaceHeight { get; set; }

        ScsLumRoomData LumRoomData { get; }
    }

    public interface ILpmAreaCore: IAcadObject
    {
        string LpmAreaDescription { get;}

        double LpmAreaHeightMm { get; }

        double WorkSurfaceHeightMm { get; set; }

        GlobalId ContourAcId { get; }

        ILpmCalcData LpmCalcData { get; }

        Prisarix.Acad.AcadContour Contour { get; }
    }
}
