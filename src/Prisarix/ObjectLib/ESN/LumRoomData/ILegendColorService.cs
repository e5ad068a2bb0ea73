/*
 * Loads and saves legend colour schemes, exposing the root item and a settable active scheme.
 */
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    public interface ILegendColorService
    {
        void Load();
        void Save();
        IlluminationRootItemBase Root { get; }

        IlluminationRootItem ActiveScheme { get; set; }
    }
}
