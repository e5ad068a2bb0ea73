/*
 * Abstract base for one water system's settings. Attributes on each property set its place and
 * label in a property grid and name its table column. GetLayer combines the layer name, colour and
 * line weight into an AcadSystemLayer. Subclasses supply SpecPartName and the allowed TbNetType
 * values, which the nested converter offers as the choices for WaterSystemType. Assigning Name
 * raises TextChanged so that listeners can refresh the text they show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using static Prisarix.Piping.Common.WaterSystems.PropertyReadOnly.PropertyReadOnly;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Utils;
using Prisarix.Utils.Reflection;
using Prisarix.Piping.Common.WaterSystems.PropertyReadOnly;

namespace Prisarix.Piping.Common.WaterSystems
{
    public abstract class WaterSystemSettings : IWsSystemBaseSettings, IWaterSystemSettings
    {
        #region Private Fields

        /// <summary>
        /// A new system starts with a localized default name rather than an empty one.
        /// </summary>
        private string _name = Platform.Localization.LocalizationManagerExtension.GetLocalizedString(CAE.Localization.CaeProjectLocalizationDictionary.ВодоПодготовка);
        private string _shortSystemName;
        /// <summary>
        /// This starts empty rather than null, but the Layer setter can still store null.
        /// </summary>
        private string _layerName = string.Empty;

        #endregion

        #region Properties

        [ColumnInfo(Name = "Id")]
        public int Id { get; set; }

        [ColumnInfo(Name = "Order")]
        public int Order { get; set; }

        /// <summary>
        ///     Название системы
        /// </summary>
        [PropertyOrder(1)]
        [Property(Text = PipingCommonLocalizationDictionary.ИмяСистемы)]
        [DynamicPropertyReadOnly(typeof(SettingIsReadOnly))]
        [ColumnInfo(Name = "Name")]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                // TextChanged is raised on every assignment, even when the value is unchanged.
                TextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        [PropertyOrder(2)]
        [Property(Text = PipingCommonLocalizationDictionary.ВыноскаСистемы,
                  Description = PipingCommonLocalizationDictionary.ТекстВыноскиСистемы)]
        [ColumnInfo(Name = "ShortSystemName")]
        public string ShortSystemName
        {
            get
            {
                // Falls back to Name when no short name is set. With Name "Supply" and an empty
                // short name the getter returns "Supply", and setting the short name back to empty
                // restores this fallback.
                if (string.IsNullOrEmpty(_shortSystemName))
                    return Name;
                return _shortSystemName;
            }
            set
            {
                _shortSystemName = value;
            }
        }

        /// <summary>
        ///     Настройки слоя
        /// </summary>
        [PropertyOrder(3)]
        [Property(Text = Prisarix.PlatformLocalizationDictionary.Слой, TypeConverter = typeof(LayersConverter))]
        [ColumnInfo(Name = "Layer")]
        public string Layer
        {
            get
            {
                return _layerName;
            }

            set
            {
                // Leading and trailing spaces are removed, so " Pipes " is stored as "Pipes"; null
                // stays null.
                _layerName = value?.Trim();
            }
        }

        [PropertyOrder(4)]
        [Property(Text = PipingCommonLocalizationDictionary.ЦветСлоя)]
        [ColumnInfo(Name = "LayerColor")]
        public CwColor LayerColor { get; set; }

        [PropertyOrder(5)]
        [Property(Text = Prisarix.PlatformLocalizationDictionary.ШиринаЛинии)]
        [ColumnInfo(Name = "LineWeigh")]
        public LineWeigh LineWeigh { get; set; }

        [PropertyOrder(6)]
        [Property(Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода)]
        [ColumnInfo(Name = "WaterSystemType")]
        [DynamicPropertyReadOnly(typeof(SettingIsReadOnly))]
        [TypeConverter(typeof(WaterSystemTypeValuesConverter))]
        public TbNetType WaterSystemType { get; set; }

        [PropertyOrder(7)]
        [Property(Text = PipingCommonLocalizationDictionary.РасцвечиватьПоДиаметрамТрубопроводов)]
        [ColumnInfo(Name = "UseColorByDiameter")]
        public bool UseColorByDiameter { get; set; }

        /// <summary>
        /// Every system returns the same image.
        /// </summary>
        public Enum Image => Images.System;

        [ColumnInfo(Name = "FeadSystem")]
        public bool FeadSystem { get; set; }

        public abstract string SpecPartName { get; set; }

        #endregion

        /// <summary>
        /// Builds a new AcadSystemLayer on each call from the current Layer, LayerColor and
        /// LineWeigh values.
        /// </summary>
        public AcadSystemLayer GetLayer()
        {
            return new AcadSystemLayer(Layer, LayerColor, true, LineWeigh);
        }

        /// <summary>
        /// Supplies the choices that WaterSystemTypeValuesConverter offers for WaterSystemType.
        /// </summary>
        protected abstract List<TbNetType> GetPossibleSystemTypes();

        public event EventHandler TextChanged;

        private class WaterSystemTypeValuesConverter : Studio.ValueListConverter<object, TbNetType>
        {
            protected override List<TbNetType> GetValues(object obj)
            {
                var settings = obj as WaterSystemSettings;
                // Any object that is not a WaterSystemSettings, including null, yields an empty
                // choice list.
                return settings == null ? new List<TbNetType>() : settings.GetPossibleSystemTypes();
            }

            protected override List<TbNetType> GetValuesOnMultiple(List<object> objects)
            {
                // When several objects are edited together, only the first object's choices are
                // offered. An empty selection passes null and so yields an empty list.
                return GetValues(objects.FirstOrDefault());
            }
        } 
    }
}
