using System;
using Prisarix.Data;
using Prisarix.PipingDB.IFaces;
using Prisarix.PipingDB.Localization;
using Prisarix.WS.DbObjects;

namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// A catalogue fixture of a pipe line (a valve, a tap, a gate and the like): its pressures, its local
    /// resistance and, for a regulating fixture, its range of Kv and of pressure drop.
    /// </summary>
    public abstract class DbFixture : DbPressurePipingDevice, IDbPressureRegulationFixture
    {
        /// <summary>Water density used to turn Kvs into a local resistance coefficient, kg/m³.</summary>
        private const double WaterDensity = 1000.0;

        /// <summary>The pressure drop at which Kvs is given: one bar, in pascals.</summary>
        private const double KvsPressureDrop = 1e5;

        /// <summary>How the local resistance is found.</summary>
        [DataFieldPrimitive(Name = "LocalResistanceType")]
        public LocalResistanceType LocalResistanceType { get; set; }

        /// <summary>How a computed local resistance is given.</summary>
        [DataFieldPrimitive(Name = "LocalResistanceSetupType")]
        public LocalResistanceSetupType LocalResistanceSetupType { get; set; }

        /// <summary>The local resistance coefficient given in the catalogue.</summary>
        [DataFieldPrimitive(Name = "LocalResistanceCoefficient", Text = PipingDBLocalizationDictionary.LocalResistanceCoefficient)]
        public double LocalResistanceCoefficient { get; set; }

        /// <summary>The flow at a pressure drop of one bar, m³/h.</summary>
        [DataFieldPrimitive(Name = "Kvs")]
        public double Kvs { get; set; }

        /// <summary>The smallest Kv of a regulating fixture, m³/h.</summary>
        [DataFieldPrimitive(Name = "MinKv", Text = PipingDBLocalizationDictionary.MinKv)]
        public double MinKv { get; set; }

        /// <summary>The largest Kv of a regulating fixture, m³/h.</summary>
        [DataFieldPrimitive(Name = "MaxKv", Text = PipingDBLocalizationDictionary.MaxKv)]
        public double MaxKv { get; set; }

        /// <summary>The smallest pressure drop a regulating fixture works at.</summary>
        [DataFieldPrimitive(Name = "MinPreassure", Text = PipingDBLocalizationDictionary.MinPreassure)]
        public double MinPreassure { get; set; }

        /// <summary>The largest pressure drop a regulating fixture works at.</summary>
        [DataFieldPrimitive(Name = "MaxPreassure", Text = PipingDBLocalizationDictionary.MaxPreassure)]
        public double MaxPreassure { get; set; }

        /// <summary>
        /// The catalogue picture of a regulating fixture's diagram (pressure drop against flow for each of its
        /// settings), shown beside the fixture's properties; null while none is set.
        /// </summary>
        [DataFieldParent(Name = "PressureRegulationDiagramm")]
        public DbImages PressureRegulationDiagramm { get; set; }

        /// <summary>How far the end of the first pipe stands back from the fixture's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift1")]
        public double GeomShift1 { get; set; }

        /// <summary>How far the end of the second pipe stands back from the fixture's centre.</summary>
        [DataFieldPrimitive(Name = "GeomShift2")]
        public double GeomShift2 { get; set; }

        /// <summary>The code for the bill of materials, or the short name where the code is empty.</summary>
        public string CodeOrShortName => string.IsNullOrEmpty(Code) ? ShortName : Code;

        /// <summary>
        /// The local resistance coefficient the hydraulic calculation uses. A computed resistance given by
        /// Kvs becomes ζ = 2·Δp/(ρ·v²), with Δp one bar and v the speed of the Kvs flow in a pipe of the
        /// fixture's nominal diameter; a fixture counted as pipe length has none; any other uses the
        /// catalogue coefficient.
        /// </summary>
        public double LocalResistanceCoefficientForCalculation
        {
            get
            {
                if (LocalResistanceType == LocalResistanceType.EquivalentPipeLength)
                    return 0;

                if (LocalResistanceType != LocalResistanceType.Computed
                    || LocalResistanceSetupType != LocalResistanceSetupType.DifferencePressure)
                    return LocalResistanceCoefficient;

                if (Kvs <= 0 || Diameter <= 0)
                    return 0;

                // Kvs in m³/h through the bore of the nominal diameter (mm) gives the speed in m/s.
                var diameter = Diameter / 1000.0;
                var area = Math.PI * diameter * diameter / 4;
                var velocity = Kvs / 3600.0 / area;
                return 2 * KvsPressureDrop / (WaterDensity * velocity * velocity);
            }
        }
    }
}
