/*
 * Defines the end cap part of the gutter configuration. One localized label serves as both its
 * category and its caption. It stores a single series string, and the property grid fills that
 * string's value list through a database series converter fed by the nested CORK filter. The
 * series stays visible only while the part is enabled and in use, and the icon follows the enabled
 * state.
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
    /// End cap part: its series is chosen from fittings of type CORK.
    /// </summary>
    [ItemSerializable]
    public sealed class DbGcMsCork : DbGcMsPart {

        /// <summary>
        /// Returns true here, unlike the corner part, which keeps the base value.
        /// </summary>
        protected override bool IsSubDbElements {
            get {
                return true;
            }
        }

        /// <summary>
        /// Category and Text read the same localized key, so the group heading and the part's
        /// caption always match.
        /// </summary>
        public override string Category {
            get {
                return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТорцеваяЗаглушка.GetLocalizedString();
            }
        }

        /// <summary>
        /// Text is a read-only override computed on each read, whereas the corner part assigns its
        /// text once in its constructor.
        /// </summary>
        public override string Text {
            get {
                return Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТорцеваяЗаглушка.GetLocalizedString();
            }
        }

        /// <summary>
        /// Saved as a primitive string value; the value list holds only fittings accepted by
        /// CorkSeriaFilter, and HasResetMenuItem adds a reset entry for this property.
        /// </summary>
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Primitive)]
        [PropertyOrder(900)]
        [Property(Text = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.СерияЗаглушки, Category = Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТорцеваяЗаглушка, TypeConverter = typeof(DbSeriesValueListConverter<Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting, CorkSeriaFilter>), HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible.IsDbGcMsPartsEnabledAndUse))]
        public string CorkSeria {
            get;
            set;
        }

        /// <summary>
        /// The icon switches to its disabled form when the part is not enabled.
        /// </summary>
        public override IEnumerable<Enum> Images {
            get {
                // Each read builds a new one-element list, holding the normal icon when IsEnabled
                // is true and the disabled icon otherwise.
                return new List<Enum> { IsEnabled ? Prisarix.ObjectLib.WireCommon.Db.Images.GutterPart : Prisarix.ObjectLib.WireCommon.Db.Images.GutterPart_Disable };
            }
        }

        private sealed class CorkSeriaFilter : IDbSeriaObjectFilter<Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting> {

            /// <summary>
            /// Only the fitting type is tested and currentObject is ignored, so every end cap part
            /// is offered the same series list.
            /// </summary>
            public bool Filter(Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.DbScsGcFitting gutterFitting, object currentObject) {
                return gutterFitting.FittingType == Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits.ScsGutterFittingTypeEnum.CORK;
            }
        }
    }
}
