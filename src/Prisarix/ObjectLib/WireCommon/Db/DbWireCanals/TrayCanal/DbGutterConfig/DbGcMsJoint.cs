/*
 * Defines the butt connector part, built like the end cap part. One localized key gives both its
 * category and its caption, a persisted series string takes its value list from JOINT fittings,
 * and the icon depends on IsEnabled. It adds a persisted coefficient that starts at 1. The
 * coefficient uses a looser visibility filter than the series, so it can still be edited when the
 * part is enabled but not in use.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig {

    /// <summary>
    /// Butt connector part: its series is chosen from fittings of type JOINT, with a separate
    /// coefficient.
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcMsJoint : DbGcMsPart {

        /// <summary>
        /// Returns true, the same as the end cap part.
        /// </summary>
        protected override bool IsSubDbElements {
            get {
                return true;
            }
        }

        public override string Category {
            get {
                return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык.GetLocalizedString();
            }
        }

        public override string Text {
            get {
                return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык.GetLocalizedString();
            }
        }

        /// <summary>
        /// The coefficient is shown whenever the part is enabled, while the series also needs the
        /// part to be in use.
        /// </summary>
        [DatabaseSerializable]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabled))]
        [Property(Text = Prisarix.CAE.Model.Localization.CaeModelLocalizationDictionary.Коэффициент)]
        public double Coef {
            get {
                return _coef;
            }
            // Negative input resets to 1 rather than clamping to 0; zero is kept as entered.
            set {
                // NaN passes through because NaN < 0 is false; for example, -3 is stored as 1, 0
                // stays 0, and 2.5 stays 2.5.
                _coef = value < 0 ? 1 : value;
            }
        }
        /// <summary>
        /// Starts at 1, the same value a negative entry is replaced with, so a new part and a reset
        /// entry agree.
        /// </summary>
        private double _coef = 1;

        /// <summary>
        /// Saved as a primitive string; only fittings accepted by JointSeriaFilter are listed, and
        /// the property shows only while the part is enabled and in use.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(900)]
        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СоединительНаСтык, TypeConverter = typeof(DbSeriesValueListConverter<Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting, JointSeriaFilter>), HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string JointSeria {
            get;
            set;
        }

        public override IEnumerable<Enum> Images {
            get {
                // Uses the GutterPart2 icon pair rather than the end cap's GutterPart pair, taking
                // the disabled form when IsEnabled is false.
                return new List<Enum> { IsEnabled ? Prisarix.ObjectLib.WireCommon.Db.Images.GutterPart2 : Prisarix.ObjectLib.WireCommon.Db.Images.GutterPart2_Disable };
            }
        }

        private sealed class JointSeriaFilter : IDbSeriaObjectFilter<Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting> {

            /// <summary>
            /// Only JOINT fittings pass, and currentObject is unused, so all connector parts share
            /// one series list.
            /// </summary>
            public bool Filter(Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting gutterFitting, object currentObject) {
                return gutterFitting.FittingType == Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.ScsGutterFittingTypeEnum.JOINT;
            }
        }
    }
}
