/*
 * Lighting calculation for room contours: one contour at a time after a CanCalcLight check, or
 * several when SupportsMultiple is set. It also provides command name and text, and copies
 * lighting parameters for given ids.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Prisarix.ObjectLib.ESN.ElContours
{
    public interface ILightCalcService
    {
        void CalcLight(IAcadContour contour);

        bool CanCalcLight(IAcadContour contour);

        void CalcLightMulti(ReadOnlyList<IAcadContour> contours);
        
        bool SupportsMultiple { get; }

        string CommandName { get; }
        string CommandText { get; }

        void CopyLightingParams(GlobalId[] objIds);
    }
}
