/*
 * Holds global, static settings for the voltage schema and the phase imbalance limits. The static
 * constructor fills them with defaults before any member is read. The phase and line voltages are
 * derived from the current schema through switches. The short-circuit voltages are derived in turn
 * from the three-phase value, so changing VoltageSchema shifts all of them at once.
 */
namespace Prisarix.CAE {
    using System;

    public static class VoltageData {
        private static double _maxPhaseDisbalanceDistrNet;

        private static double _maxPhaseDisbalanceSupplyNet;

        private static double _maxPhaseDisbalanceGroupNet;

        /// <summary>
        /// Runs once before first use, so every value starts at the SetDefault values rather than
        /// zero.
        /// </summary>
        static VoltageData() {
            SetDefault();
        }

        /// <summary>
        /// Can be called again later to restore schema 220/380 and the limits 15 (distribution), 30
        /// (supply) and 30 (group).
        /// </summary>
        public static void SetDefault() {
            VoltageSchema = VoltageSchema.Voltage220_380;
            MaxPhaseDisbalanceDistrNet = 15;
            MaxPhaseDisbalanceSupplyNet = 30;
            MaxPhaseDisbalanceGroupNet = 30;
        }

        public static VoltageSchema VoltageSchema { get; set; }

        /// <summary>
        /// For example, Voltage230_400 gives 230. An enum value outside the four cases, such as one
        /// cast from an int, throws ArgumentOutOfRangeException.
        /// </summary>
        public static double OnePhaseVoltage {
            get {
                switch (VoltageSchema) {
                    case VoltageSchema.Voltage220_380:
                        return 220;
                    case VoltageSchema.Voltage230_400:
                        return 230;
                    case VoltageSchema.Voltage380_660:
                        return 380;
                    case VoltageSchema.Voltage400_690:
                        return 400;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Pairs with OnePhaseVoltage: under Voltage380_660 this returns 660 while the single-phase
        /// value is 380.
        /// </summary>
        public static double ThreePhaseVoltage {
            get {
                switch (VoltageSchema) {
                    case VoltageSchema.Voltage220_380:
                        return 380;
                    case VoltageSchema.Voltage230_400:
                        return 400;
                    case VoltageSchema.Voltage380_660:
                        return 660;
                    case VoltageSchema.Voltage400_690:
                        return 690;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public static double MaxPhaseDisbalanceSupplyNet {
            get {
                return _maxPhaseDisbalanceSupplyNet;
            }
            set {
                _maxPhaseDisbalanceSupplyNet = value;
            }
        }

        public static double MaxPhaseDisbalanceDistrNet {
            get {
                return _maxPhaseDisbalanceDistrNet;
            }
            set {
                _maxPhaseDisbalanceDistrNet = value;
            }
        }

        public static double MaxPhaseDisbalanceGroupNet {
            get {
                return _maxPhaseDisbalanceGroupNet;
            }
            set {
                _maxPhaseDisbalanceGroupNet = value;
            }
        }

        /// <summary>
        /// These aliases follow the schema rather than their names, so under Voltage400_690 U220
        /// returns 400.
        /// </summary>
        public static double U220 => OnePhaseVoltage;

        public static double U380 => ThreePhaseVoltage;

        /// <summary>
        /// Three-phase voltage raised by 5 percent: under the default schema, 380 × 1.05 = 399.
        /// </summary>
        public static double Ukz3 => U380*1.05;

        /// <summary>
        /// Phase value of Ukz3: under the default schema, 399 / √3 ≈ 230.4.
        /// </summary>
        public static double UKz1 => Ukz3/Math.Sqrt(3);
    }
}
