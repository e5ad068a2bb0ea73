/*
 * Calculation data for a lighting area. It holds a completion flag, safety coefficient, reflection
 * and interpolation switches, isoline draw mode and a point limit. It also holds minimum, maximum
 * and average illuminance with lighting counts, for normal and emergency lighting.
 */
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.ESN.LumRoomData
{
    [EnumAttribute(new object[]
    {
        IsolineDrawMode.ColorMap, WireCommonLocalizationDictionary.CalculationColorMap,
        IsolineDrawMode.Isolines, WireCommonLocalizationDictionary.Isolines,
        IsolineDrawMode.FilledIsolines, WireCommonLocalizationDictionary.FilledIsolines
    })]
    public enum IsolineDrawMode
    {
        // ColorMap is 0, the default; Amplitude and AmplitudePoints have no label in the
        // attribute.
        ColorMap = 0,
        Isolines = 1,
        FilledIsolines = 2,

        // Members the callers name beyond the ones above.
        Amplitude = 3,
        AmplitudePoints = 4
    }

    public interface ILpmCalcData
    {
        bool PmCalcComplete { get; set; }

        /// <summary>
        /// Kз - Коэффициент запаса светильника
        /// </summary>
        double SafeCoefK { get; }

        bool LpmCalculateReflectionsPrp { get; set; }

        bool LpmInterpolate { get; set; }

        IsolineDrawMode LpmIsolineDrawMode { get; set; }
        
        int LpmDotFieldMaxPnts { get; set; }

        /// <summary>
        /// These three normal values pair with the three Emergency values below; this contract
        /// stores the two sets separately and derives neither from the other.
        /// </summary>
        double LpmEMax { get; set; }

        double LpmEMin { get; set; }

        double LpmEAverage { get; set; }

        double LpmEMaxEmergency { get; set; }

        double LpmEMinEmergency { get; set; }

        double LpmEAverageEmergency { get; set; }

        int LpmLightingsCount { get; set; }

        int LpmLightingsCountEmergency { get; set; }
        
        /// <summary>
        /// Ен - Освещенность на рабочей поверхности, лк
        /// </summary>
        double ReqLuxPm { get; }

        /// <summary>
        /// Lightnings and EmergencyLightings are plain settable strings kept alongside the numeric
        /// counts.
        /// </summary>
        string Lightnings { get; set; }

        string EmergencyLightings { get; set; }
    }
}
