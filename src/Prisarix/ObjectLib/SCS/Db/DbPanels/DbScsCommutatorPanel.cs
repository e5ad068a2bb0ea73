/*
 * Describes an active network device panel as a serializable database object whose properties
 * appear in a property grid. It defaults to a commutator according to its field attribute. The
 * enum, string and port-type setters pass through the inherited SetCategoryChangedValue helper,
 * while the two port counts are plain auto-properties. Dynamic filter types decide whether the
 * custom device-type name and the four port properties are shown. A static empty-object reference
 * is shared across all instances.
 */
using System;
using Prisarix.Data;
using static Prisarix.ObjectLib.SCS.Db.DbPanels.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Platform;
using Prisarix.Studio.Reflection;

#pragma warning disable 1591

namespace Prisarix.ObjectLib.SCS.Db.DbPanels
{
    [ItemSerializable]
    [DataTypeOldName("Коммутатор")]
    [DataType(Text = WireCommonLocalizationDictionary.dbCommutatorPanel,
        Name = "ScsCommutatorPanel",
        Visible = false, Category = PlatformLocalizationDictionary.CategoryWireControl, Icon = Prisarix.ObjectLib.SCS.Db.Images.connector)]
    [DbConverter(typeof(DbScsCommutatorPanelConverter))]
    public sealed class DbScsCommutatorPanel : DbScsPanel
    {
        /// <summary>
        /// Static, so every instance of the type shares one empty-object reference. It stays null
        /// until SetEmptyObject is called, and each later call replaces the earlier value.
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        /// <summary>
        /// Stores the argument into the static EmptyObjRef rather than into this instance, so
        /// calling it on any instance affects all of them.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        #region Свойства

        /// <summary>
        /// Backing field for DeviceType. It has no initializer, so until a value is set it holds
        /// the enum's default value.
        /// </summary>
        private ActiveDeviceType _deviceType;
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Тип_активного_оборудования,
            Category = PlatformLocalizationDictionary.CategoryPhysique, DefaultValue = ActiveDeviceType.Commutator)]
        public ActiveDeviceType DeviceType
        {
            get { return _deviceType; }
            // Assignment goes through the inherited helper with the field passed by reference,
            // rather than writing the field directly.
            set { SetCategoryChangedValue(ref _deviceType, value); }
        }

        /// <summary>
        /// Starts as an empty string so the getter does not return null before a value is assigned.
        /// </summary>
        private string _dbOtherControllerType = String.Empty;

        /// <summary>
        /// Наименование произвольного типа активного оборудования
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.ТипПользовательскогоОборудования,
            Category = PlatformLocalizationDictionary.CategoryPhysique)]
        [DynamicPropertyFilter(typeof(IsShowUserActiveTypeDevice))]
        public string DbOtherControllerType
        {
            get { return _dbOtherControllerType; }
            set { SetCategoryChangedValue(ref _dbOtherControllerType, value); }
        }

        /// <summary>
        /// Количество входных портов
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воПортов_in_, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        [DynamicPropertyFilter(typeof(IsCommutatorVisible))]
        public int InletCountIn { get; set; }

        /// <summary>
        /// The input and output port counts declared around the port types are auto-properties, so
        /// unlike the port types they are assigned without the SetCategoryChangedValue helper.
        /// </summary>
        private ScsPortType _portTypeIn;

        /// <summary>
        /// тип входного порта
        /// </summary>
        [PropertyOrder(203)]
        [DataFieldParent(Text = ObjectLibScsLocalizationDictionary.ТипыПортов_in_,
            Category = PlatformLocalizationDictionary.CategoryPhysique,
            HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(IsCommutatorVisible))]
        public ScsPortType PortTypeIn
        {
            get { return _portTypeIn; }
            // The port type is declared with DataFieldParent and a reset menu item. Its setter
            // passes an extra true argument to the helper, which the enum and string setters omit.
            set { SetCategoryChangedValue(ref _portTypeIn, value, true); }
        }

        /// <summary>
        /// Количество выходных портов
        /// </summary>
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.Кол_воПортов_out_, Category = PlatformLocalizationDictionary.CategoryPhysique)]
        [DynamicPropertyFilter(typeof(IsCommutatorVisible))]
        public int InletCountOut { get; set; }

        private ScsPortType _portTypeOut;

        /// <summary>
        /// тип выходного порта
        /// </summary>
        [PropertyOrder(205)]
        [DataFieldParent(Text = ObjectLibScsLocalizationDictionary.ТипыПортов_out_,
            Category = PlatformLocalizationDictionary.CategoryPhysique,
            HasResetMenuItem = true)]
        [DynamicPropertyFilter(typeof(IsCommutatorVisible))]
        public ScsPortType PortTypeOut
        {
            get { return _portTypeOut; }
            // Mirrors PortTypeIn: same helper call with the extra true argument, under the same
            // visibility filter.
            set { SetCategoryChangedValue(ref _portTypeOut, value, true); }
        }

        #endregion
    }
}
