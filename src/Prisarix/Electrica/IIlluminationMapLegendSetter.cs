/*
 * Installs an illumination map legend for a scheme the user chose.
 */
using Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

namespace Prisarix.Electrica
{
    public interface IIlluminationMapLegendSetter
    {
        void InstallByUser(IlluminationRootItem scheme);
    }
}
