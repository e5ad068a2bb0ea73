// Stand-in for Xbim, written from the callers: the enumerations of the attributes in use.
namespace Xbim.Ifc4.Interfaces
{
    public enum IfcElementCompositionEnum
    {
        COMPLEX,
        ELEMENT,
        PARTIAL
    }

    public enum IfcBuildingElementProxyTypeEnum
    {
        COMPLEX,
        ELEMENT,
        PARTIAL,
        PROVISIONFORVOID,
        PROVISIONFORSPACE,
        USERDEFINED,
        NOTDEFINED
    }

    public enum IfcChangeActionEnum
    {
        NOCHANGE,
        MODIFIED,
        ADDED,
        DELETED,
        NOTDEFINED
    }

    public enum IfcProfileTypeEnum
    {
        CURVE,
        AREA
    }

    public enum IfcSurfaceSide
    {
        POSITIVE,
        NEGATIVE,
        BOTH
    }

    public enum IfcReflectanceMethodEnum
    {
        BLINN,
        FLAT,
        GLASS,
        MATT,
        METAL,
        MIRROR,
        PHONG,
        PLASTIC,
        STRAUSS,
        NOTDEFINED
    }

    public enum IfcUnitEnum
    {
        ABSORBEDDOSEUNIT,
        AMOUNTOFSUBSTANCEUNIT,
        AREAUNIT,
        DOSEEQUIVALENTUNIT,
        ELECTRICCAPACITANCEUNIT,
        ELECTRICCHARGEUNIT,
        ELECTRICCONDUCTANCEUNIT,
        ELECTRICCURRENTUNIT,
        ELECTRICRESISTANCEUNIT,
        ELECTRICVOLTAGEUNIT,
        ENERGYUNIT,
        FORCEUNIT,
        FREQUENCYUNIT,
        ILLUMINANCEUNIT,
        INDUCTANCEUNIT,
        LENGTHUNIT,
        LUMINOUSFLUXUNIT,
        LUMINOUSINTENSITYUNIT,
        MAGNETICFLUXDENSITYUNIT,
        MAGNETICFLUXUNIT,
        MASSUNIT,
        PLANEANGLEUNIT,
        POWERUNIT,
        PRESSUREUNIT,
        RADIOACTIVITYUNIT,
        SOLIDANGLEUNIT,
        THERMODYNAMICTEMPERATUREUNIT,
        TIMEUNIT,
        VOLUMEUNIT,
        USERDEFINED
    }

    public enum IfcSIPrefix
    {
        EXA,
        PETA,
        TERA,
        GIGA,
        MEGA,
        KILO,
        HECTO,
        DECA,
        DECI,
        CENTI,
        MILLI,
        MICRO,
        NANO,
        PICO,
        FEMTO,
        ATTO
    }

    public enum IfcSIUnitName
    {
        AMPERE,
        BECQUEREL,
        CANDELA,
        COULOMB,
        CUBIC_METRE,
        DEGREE_CELSIUS,
        FARAD,
        GRAM,
        GRAY,
        HENRY,
        HERTZ,
        JOULE,
        KELVIN,
        LUMEN,
        LUX,
        METRE,
        MOLE,
        NEWTON,
        OHM,
        PASCAL,
        RADIAN,
        SECOND,
        SIEMENS,
        SIEVERT,
        SQUARE_METRE,
        STERADIAN,
        TESLA,
        VOLT,
        WATT,
        WEBER
    }
}
