/*
 * Represents the input of a heating network. It holds the source parameters a user enters, such as
 * feed temperature, room air temperature, volume and the chosen pump, along with flags for
 * automatic selection and report values that have public setters but show as read-only. Setters
 * drop out-of-range values without error, so the previous value stays. The pump's existence,
 * pressure and feed are looked up by PumpDbId in the net's database objects on every read, and
 * pressure and feed fall back to 0 when no pump is found. For the building model it produces one
 * positioned element built from its symbol data, and for the bill of materials it adds the
 * selected pump as a child.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Acad;
using hostObjects = Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Extensions;
using Prisarix.CAE.Module;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.IFaces;
using static Prisarix.Heating.Nets.HeatingInput.PropertyVisible.PropertyVisible;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.WS.DbObjects;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.Heating.Nets.HeatingInput
{
    /// <summary>
    /// Ввод в сеть отопления
    /// </summary>
    [NoteTable(Text = HtNetsLocalizationDictionary.ВходВСетьОтопления)]
    [HeatingInputOutputNamesCache]
    [UgoType(6518, Version = Version, Text = HtNetsLocalizationDictionary.ВходВСетьОтопления)]
    public sealed class HeatingInput : HeatingInOut, IBuildingModelObjectProvider, IHeatingInput, IDbSpecificationObject
    {
        /// <exclude />
        public const int Version = 12;

        #region .ctor
        /// <summary>
        /// Новый объект
        /// </summary>
        public HeatingInput(IAcadNet net, IContainer container)
            : base(net, container)
        {
            // Both constructors reach this line, because the single-argument one chains here, so
            // every new input starts with diameter selection on while AutoSelectRadiators keeps
            // its default of false.
            AutoSelectDiameters = true;
        }


        /// <summary>
        /// Новый объект
        /// </summary>
        public HeatingInput(IAcadNet net)
            : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }
        #endregion

        #region .prop
        /// <exclude />
        [NoteField(Text = HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали)]
        [PropertyOrder(100), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали, Category = PlatformLocalizationDictionary.CategoryCommon)]
        public double FeedTemperature
        {
            get { return _feedTemperature; }
            set
            {
                // Zero and negative temperatures are ignored without error, so assigning -5 to a
                // fresh object leaves it at 95.
                if (value > 0)
                {
                    _feedTemperature = value;
                }
            }
        }
        /// <summary>
        /// The default feed temperature is used until a positive value is assigned.
        /// </summary>
        private double _feedTemperature = 95.0;

        /// <exclude />
        [PropertyOrder(110), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ТемператураВоздухаВПомещении, Category = PlatformLocalizationDictionary.CategoryCommon)]
        public double AirTemperature
        {
            get { return _airTemperature; }
            set
            {
                // Whether a value is accepted is decided entirely by AirTemperatureValidator, and
                // a rejected value leaves the previous one, initially 20, in place.
                if (AirTemperatureValidator.Validate(value))
                {
                    _airTemperature = value;
                }
            }
        }
        private double _airTemperature = 20.0;

        /// <exclude />
        [PropertyOrder(200), UgoProperty, Property(Text = PipingDBLocalizationDictionary.Volume, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла)]
        public double Volume
        {
            get { return _volume; }
            set
            {
                // Unlike the feed temperature, zero is accepted here, and only negative volumes
                // are dropped.
                if (value >= 0)
                {
                    _volume = value;
                }
            }
        }

        /// <summary>
        /// Starts at 0, which the setter's range allows.
        /// </summary>
        private double _volume;

        /// <exclude />
        [UgoProperty]
        [PropertyOrder(210), TypeConverter(typeof(DbIdConverter<DbPump>))]
        [Property(Text = PipingDBLocalizationDictionary.Pump, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, EditorType = typeof(DbIdEditorT<DbPump>), HasResetMenuItem = true)]
        public int PumpDbId { get; set; }

        /// <exclude />
        [Property(Visible = false)]
        public bool PumpDbExist => Net.DatabaseObjects.GetDataObject(typeof(DbPump), PumpDbId) != null;

        /// <exclude />
        [PropertyOrder(220), DynamicPropertyFilter(typeof(HeatingInputIsPumpDbExist))]
        [Property(Text = PipingDBLocalizationDictionary.Pressure, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, ReadOnly = true)]
        public double Pressure => Net.DatabaseObjects.GetDataObject(typeof(DbPump), PumpDbId)?.Object is DbPump pump ? pump.Pressure : 0;

        /// <exclude />
        [PropertyOrder(230), DynamicPropertyFilter(typeof(HeatingInputIsPumpDbExist))]
        [Property(Text = PipingDBLocalizationDictionary.Feed, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, ReadOnly = true)]
        public double Feed => Net.DatabaseObjects.GetDataObject(typeof(DbPump), PumpDbId)?.Object is DbPump pump ? pump.Feed : 0;

        /// <exclude />
        [PropertyOrder(140), UgoProperty, Property(Text = PipingCommonLocalizationDictionary.AutoAllocation, Category = PlatformLocalizationDictionary.CategoryCommon, Description = PipingCommonLocalizationDictionary.AutoAllocationAllPipelineVerticalSoundingDescription)]
        public bool AutoSelectDiameters { get; set; }

        /// <exclude />
        [PropertyOrder(150), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ПодбиратьПриборыОтопления, Category = PlatformLocalizationDictionary.CategoryCommon, Description = HtNetsLocalizationDictionary.ПодбиратьКоличествоСекцийИлиРазмерРадиатораПриРасчетеСетиОтопления)]
        public bool AutoSelectRadiators { get; set; }

        /// <summary>
        /// Циркуляционные кольца для отчетов
        /// </summary>
        [PropertyOrder(160), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ЦиркуляционныеКольцаДляОтчетов, Category = PlatformLocalizationDictionary.CategoryCommon, Description = HtNetsLocalizationDictionary.ВыбранныеКольцаПозволяетВыбратьКольцаЦиркуляцииДляГидравлическихОтчетовЗаСчетЗаданияПараметра)]
        public BalancingRings BalancingRingsType { get; set; }
        
        #endregion

        #region AcadObject

        /// <exclude />
        public override System.Enum Image => Images.inputImage;
        #endregion

        /// <summary> Генерация объектов модели </summary>
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            WoUgoData data;
            // If the symbol data cannot be obtained, an empty list is returned, so the input adds
            // nothing to the building model instead of failing the whole export.
            if (GetUgoData(out data) != hostObjects.ErrCode.hostRet_Ok)
            {
                return new List<IBuildingModelObject>();
            }

            // The view creator receives the title, level and feed temperature as they are at
            // generation time, so later edits appear only after the model objects are generated
            // again.
            var input = new ElementModel(this, new HeatingInputModelDwgViewCreator(data)
            {
                TitleName = TitleName,
                Level = Level,
                FeedTemperature = FeedTemperature,
            })
            { Layer = Layer };

            // The element is placed at AreaPosition with Level added to its Z, so an area point of
            // (x, y, 0) and a Level of 3000 give (x, y, 3000), and it is turned by the symbol's
            // rotation.
            input.MoveToPosition(AreaPosition + new Utils.Point3d.Point3d(0.0, 0.0, Level), GetUgoRotation());
            return new List<IBuildingModelObject> { input };
        }

        /// <summary> Подсказка </summary>
        protected override string GetTooltipString()
        {
            // The tooltip has three lines: the input title, the feed temperature and the absolute
            // height mark.
            var builder = new StringBuilder();
            builder.AppendLine(string.Format(HtNetsLocalizationDictionary.Вход__0_.GetLocalizedString(), TitleName));

            builder.AppendLine(string.Format(HtNetsLocalizationDictionary.ТемператураT__C___0_.GetLocalizedString(), DoubleParser.ToString(FeedTemperature, null)));

            // The absolute height is derived from the relative Level by an extension on this
            // object, not read directly.
            builder.AppendLine(string.Format(HtNetsLocalizationDictionary.ВысотнаяОтметкаH_Мм__0_.GetLocalizedString(), this.GetFormatedAbsolutHeightByRelativeLevel(Level)));

            return builder.ToString();
        }

        #region Расчеты

        /// <summary>Температура воды в обратной магистрали</summary>
        [NoteField(Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали)]
        [PropertyOrder(400), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, Category = PlatformLocalizationDictionary.CategoryReport, ReadOnly = true)]
        public double CalculatedReturnTemperature { set; get; }

        /// <summary>Полная емкость оборудования Vо</summary>
        [NoteField(Text = HtNetsLocalizationDictionary.ПолнаяЕмкостьОборудованияVо_л)]
        [PropertyOrder(440), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ПолнаяЕмкостьОборудованияVо_л, Category = PlatformLocalizationDictionary.CategoryReport, ReadOnly = true)]
        public double CalculatedVolume { set; get; }

        /// <summary>Гидравлическое сопротивление оборудования и источника тепла dPо</summary>
        [NoteField(Text = HtNetsLocalizationDictionary.ГидравлическоеСопротивлениеОборудованияИИсточникаТеплаdPо_Па)]
        [PropertyOrder(430), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ГидравлическоеСопротивлениеОборудованияИИсточникаТеплаdPо_Па, Category = PlatformLocalizationDictionary.CategoryReport, ReadOnly = true)]
        public double CalculatedHydralicResistanceDeviceAndHeat { set; get; }

        /// <summary>Полный расход воды в оборудовании Gо</summary>
        [NoteField(Text = HtNetsLocalizationDictionary.ПолныйРасходВодыВОборудованииGо_кг_ч)]
        [PropertyOrder(420), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ПолныйРасходВодыВОборудованииGо_кг_ч, Category = PlatformLocalizationDictionary.CategoryReport, ReadOnly = true)]
        public double CalculatedCoolantFlow { set; get; }

        /// <summary>Полная мощность выделяемая оборудованием Qпол</summary>
        [NoteField(Text = HtNetsLocalizationDictionary.ПолнаяМощностьВыделяемаяОборудованиемQпол_Вт)]
        [PropertyOrder(410), UgoProperty, Property(Text = HtNetsLocalizationDictionary.ПолнаяМощностьВыделяемаяОборудованиемQпол_Вт, Category = PlatformLocalizationDictionary.CategoryReport, ReadOnly = true)]
        public double CalculatedHeat { set; get; }
        #endregion

        #region BoM
        /// <inheritdoc/>
        public List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var children = new List<IDbSpecificationObject>();
            // The pump is added only when PumpDbId resolves to a pump object in the net's
            // database, so an unset or stale id gives an empty list.
            if (PumpDbExist)
            {
                // The child reference carries only the pump's database id.
                children.Add(new DbPumpRef { DbId = PumpDbId });
            }
            return children;
        }

        /// <exclude />
        public int DbId
        {
            // The input itself is reported with the fixed id -1 and is not tied to a database
            // record of its own.
            get { return -1; }
            // Assignments are discarded, so DbId always reads -1.
            set { }
        }

        /// <exclude />
        public double SpecCount { get; set; }

        /// <exclude />
        public bool IsSpec { get; set; }
        #endregion
    }
}
