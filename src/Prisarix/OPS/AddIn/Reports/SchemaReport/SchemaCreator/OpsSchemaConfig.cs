/*
 * Keeps the settings for drawing a structural schema report: block widths, heights and diameters,
 * short-circuit branch offsets, text heights and style, the report variant, the sheet block name,
 * whether rooms are drawn, and ten drawing-layer settings. All of these are edited in a property
 * grid, and the properties marked for item serialization are the ones saved. SetDefault fills the
 * sizes with fixed values, takes the first available text style, sets up the layers and sets the
 * block name. Layer setup goes through InitLayersIfNotInitialized, so a layer that already has
 * values keeps them, while each layer object is still asked to build its layers. Numeric setters
 * ignore values of zero or less, and W6 and D2 are worked out from other sizes when read. A
 * context-menu command adds device types picked from the active database as child items and skips
 * types already present.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Design;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Model;
using Prisarix.Data;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Reports.SchemaReport;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Kit;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator.PropertyVisible;
using static Prisarix.OS;
using Prisarix.SCS.Reports.SchemaReport;
using Prisarix.Studio;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
    /// <summary>
    /// Device types added through the menu command live in the inherited Children collection.
    /// SelectPredicate scans that collection to hide duplicates, and GetDeviceTypes hands it to
    /// other code in the assembly.
    /// </summary>
    [ItemSerializable]
    public sealed class OpsSchemaConfig : SchemaConfigItem, IPropertyGridImageProvider, IOpsSchemaConfig
    {
        #region Fields

        /// <summary>
        /// _distanceBetweenPage and _h start at 35, the same values SetDefault gives them. The
        /// other size fields start at 0 and keep it until SetDefault or loaded data sets them.
        /// </summary>
        private double _distanceBetweenPage = 35;
        private double _h = 35;
        /// <summary>
        /// Every width setter rejects zero or less, so a width can only be 0 when it was never
        /// assigned.
        /// </summary>
        private double _w;
        private double _w1;
        private double _w3;
        private double _w4;
        private double _w5;
        private double _w7;
        private double _ws;
        private double _h1;
        private double _h2;
        private double _h3;
        private double _h4;
        private double _h5;

        /// <summary>
        /// Both step fields start at 3, matching SetDefault, so the offsets are usable even on an
        /// instance where SetDefault never ran.
        /// </summary>
        private double _stepShortCircDevX = 3;
        private double _stepShortCircDevY = 3;
        /// <summary>
        /// _fontHeight matches its SetDefault value. _noteFontHeight and _noteHeight start at 4,
        /// but SetDefault changes them to 3 and 5, so an instance that skips SetDefault reports
        /// different note sizes.
        /// </summary>
        private double _fontHeight = 4;
        private double _noteFontHeight = 4;
        private double _noteHeight = 4;

        /// <summary>
        /// _d1 starts at 0. This is why SetDefault must assign D1 before D2: the D2 setter drops
        /// any value above the current D1.
        /// </summary>
        private double _d1;
        private double _d2;

        #endregion

        #region Ctors

        /// <summary>
        /// Puts the sizes, offsets, fonts, report type, text style, layers and block name back to
        /// fixed values. W2 and IsDrawRooms are not assigned here and keep whatever they held.
        /// </summary>
        public override void SetDefault()
        {
            // These widths feed the W6 getter, which subtracts them from W. With W2 left at 0 the
            // result is 307.5.
            W = 380;
            W1 = 10;
            W3 = 20;
            W4 = 15;
            W5 = 5;
            W7 = 20;
            Ws = 2.5;
            H = 35;
            H1 = 20;
            H2 = 8;
            H3 = 20;
            H4 = 10;
            H5 = 10;
            StepShortCircDevX = 3;
            StepShortCircDevY = 3;
            DistanceBetweenPage = 35;

            // Order matters here. On a fresh instance _d1 is 0, so assigning D2 = 12.5 first would
            // fail the value > D1 check and be silently dropped.
            D1 = 25;
            // D1/2 here is 12.5. That is below D1, so the D2 getter returns it as stored instead
            // of falling back.
            D2 = D1/2;
            FontHeight = 4;
            ReportType = OpsSchemaReportType.SHORT;
            NoteFontHeight = 3;
            NoteHeight = 5;

            // The style names come back through an out parameter from the CAD text style manager
            // resolved from the platform. When the list is empty, StyleName becomes an empty
            // string instead of indexing past the end.
            string[] textTypes;
            CwPlatform.ResolveNotNull<ICwCadTextStyleMgr>()
                .GetDbTextStyles(out textTypes);
            StyleName = textTypes.Length > 0 ? textTypes[0] : string.Empty;


            // Layers whose IsInitialized is already true keep their name, color, printable flag
            // and line weight; only the others get the defaults.
            InitDefaultLayersData();
            // A drawing file with this base name in the StructureSchema folder would appear under
            // the same name in the BlockName drop-down built by BlockNameValuesConverter.
            BlockName = "A3(420x297)";
        }

      

        /// <summary>
        /// Only the layer settings are touched. Widths, heights, fonts, report type and BlockName
        /// keep the values they already hold.
        /// </summary>
        public override void SetEmptyDataToDefault() // выставит первоначальную настройку 
        {
            InitDefaultLayersData();
        }

        /// <summary>
        /// Each of the ten layers gets a fixed default name, a color and printable = true. The two
        /// radio layers share DarkOrange and the interface and shell layers share Blue, so only
        /// their names tell those pairs apart.
        /// </summary>
        private void InitDefaultLayersData()
        {
            InitLayersIfNotInitialized(TrainLayer, "SS_TRAIN_LAYER", CwColors.MediumOrchid,true);
            InitLayersIfNotInitialized(RadioTrainLayer, "SS_RADIO_TRAIN_LAYER", CwColors.DarkOrange, true);
            InitLayersIfNotInitialized(OutputTrainLayer, "SS_TRAIN_OUT_LAYER", CwColors.MediumSpringGreen,true);
            InitLayersIfNotInitialized(InterfaceLayer, "SS_INTERFACE_LAYER", CwColors.Blue, true);
            InitLayersIfNotInitialized(RadioInterfaceLayer, "SS_RADIO_INTERFACE_LAYER", CwColors.DarkOrange, true);
            InitLayersIfNotInitialized(ElectricLayer, "SS_ELECTRIC_LAYER", CwColors.Green, true);
            InitLayersIfNotInitialized(PortLayer, "SS_PORT_LAYER", CwColors.Gold, true);   
            InitLayersIfNotInitialized(EquipmentLayer, "SS_EQUIPMENT_LAYER", CwColors.OrangeRed, true);
            InitLayersIfNotInitialized(ShellLayer, "SS_SHELL_LAYER", CwColors.Blue, true);
            InitLayersIfNotInitialized(RoomLayer, "SS_ROOM_LAYER", CwColors.Navy, true);
        }

        /// <summary>
        /// Init runs only for a layer that is not yet initialized, so settings that are already set
        /// survive repeated calls. InitLayers on the layer object runs every time either way. weigh
        /// defaults to LineWeigh.Default, and no caller in this class passes another value.
        /// </summary>
        private void InitLayersIfNotInitialized(OpsSchemaLayerSettings layer, string layerName, CwColor color, bool isPrintable, LineWeigh weigh = LineWeigh.Default)
        {
            if (!layer.IsInitialized)
            {
                layer.Init(layerName, color, isPrintable, weigh);
            }
            layer.InitLayers();
        }

        /// <summary>
        /// Public entry to the same layer setup. Calling it more than once re-runs InitLayers on
        /// every layer but does not reset names or colors of layers that are already initialized.
        /// </summary>
        public void InitLayers()
        {
            InitDefaultLayersData();
        }

        /// <summary>
        /// All ten layers have their native layer reference cleared.
        /// </summary>
        public void RestLayers()
        {
            // Only the Layer reference is cleared. Name, color, printable flag and line weight
            // stay in each settings object.
            TrainLayer.Layer = null;
            RadioTrainLayer.Layer = null;
            OutputTrainLayer.Layer = null;
            InterfaceLayer.Layer = null;
            RadioInterfaceLayer.Layer = null;
            ElectricLayer.Layer = null;
            PortLayer.Layer = null;
            EquipmentLayer.Layer = null;
            ShellLayer.Layer = null;
            RoomLayer.Layer = null;
        }

        #endregion

        #region Props

        /// <summary>
        /// Not assigned by SetDefault, so it is false on a new instance until the user or loaded
        /// data sets it. The grid ties whether it is shown to the IsReportTypeFull filter type.
        /// </summary>
        [Property(Text = OpsAddinLocalizationDictionary.ОтображатьПомещения,Category = StudioKitLocalizationDictionary.Схема)]
        [PropertyOrder(11)]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.IsReportTypeFull))]
        [ItemPropertySerializable]
        public bool IsDrawRooms { get; set; }

        /// <summary>
        /// The grid offers the names from BlockNameValuesConverter as choices, and SetDefault
        /// assigns the fixed default name.
        /// </summary>
        [PropertyOrder(12)]
        [ItemPropertySerializable]
        [Property(Text = OpsAddinLocalizationDictionary.ФорматСтруктурнойСхемы,Category = StudioKitLocalizationDictionary.Схема,TypeConverter = typeof(BlockNameValuesConverter))]
        public string BlockName {get; set;}

        /// <summary>
        /// Builds the BlockName drop-down from the drawing files in the user data folder. The
        /// objects argument is not used.
        /// </summary>
        private class BlockNameValuesConverter : ValueListConverter<object, string>
        {
            protected override List<string> GetValues(object objects)
            {
                var asd = CwPlatform.ResolveNotNull<IGlobVarsService>();
               var rr =asd.UserDataPath;
                // The folder is the user data path with Report and then StructureSchema appended,
                // in two combine steps.
                var path = PathCombiner.Combine(rr, @"Report");
                path = PathCombiner.Combine(path, @"StructureSchema");
                // A non-empty path is scanned for files. An empty path gives an empty list without
                // touching the file system.
                return string.IsNullOrEmpty(path) ? new List<string>() : GetFileNames(path);
            }

            private List<string> GetFileNames(string settingsPath)
            {
                var res = new List<string>();
                // Only the folder itself is searched, not its subfolders, and only files matching
                // *.dwg are returned.
                var files = Directory.GetFiles(settingsPath, "*.dwg");
                foreach (var file in files)
                {
                    // The extension is dropped, so A3(420x297).dwg is listed as A3(420x297). That
                    // is the same form SetDefault writes into BlockName.
                    res.Add(Path.GetFileNameWithoutExtension(file));
                }

                return res;
            }
        }

        //Всей блок схемы, должен быть кратен 5
        [Property(Text = "W", Category = "W")]
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        public double W
        {
            get { return _w; }
            // Like every size setter in this class, a value of zero or less returns early. The
            // previous width stays and no error is raised, so a grid edit to 0 or a negative
            // number simply does not take.
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _w = value;
            }
        }
    
        //Ширина первого блока схемы (блок диаметра), должен быть кратен 5
        [Property(Text = "W1", Category = "W")]
        [PropertyOrder(20)]
            [ItemPropertySerializable]
        public double W1
        {
            get { return _w1; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _w1 = value;
            }
        }

        //Ширина второго блока схемы, должен быть кратен 5
        public double W2 { get; set; }    

        //Ширина третьего блока схемы (блок типа), должен быть кратен 5
        [Property(Text = "W3", Category = "W")]
        [PropertyOrder(30)]
        [ItemPropertySerializable]
        public double W3
        {
            get { return _w3; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _w3 = value;
            }
        }

         //Ширина четвертого блока схемы (блок цепи), должен быть кратен 5
        [Property(Text = "W4", Category = "W")]
        [PropertyOrder(40)]
        [ItemPropertySerializable]
        public double W4
        {
            get { return _w4; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _w4 = value;
            }
        }

         //Ширина пятого блока схемы (блок состояния), должен быть кратен 5
        [Property(Text = "W5", Category = "W")]
        [PropertyOrder(50)]
        [ItemPropertySerializable]
        public double W5
        {
            get { return _w5; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _w5 = value;
            }
        }

         //Ширина шестого блока схемы (блок тип оборудования иъ типа интерфейса), должен быть кратен 5
        [Property(Text = "W6", Category = "W", ReadOnly=true)]
        [PropertyOrder(60)]
        public double W6
        {
            // Worked out on each read, so it has no setter and carries no serialization attribute.
            // With W = 380, W1 = 10, W2 = 0, Ws = 2.5, W3 = 20, W4 = 15, W5 = 5 and W7 = 20 it
            // reads 380 - 72.5 = 307.5. W2 has no grid or serialization attribute, so it only
            // changes this result when set from code.
            get { return W - (W1 + W2 + Ws  + W3 + W4 + W5 + W7); }
        }

        //Ширина сбдьмого блока схемы (блок оборудования), должен быть кратен 5
        [Property(Text = "W7", Category = "W")]
        [PropertyOrder(70)]
        [ItemPropertySerializable]
        public double W7
        {
            get { return _w7; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _w7 = value;
            }
        }

         //Ширина восьмого блока схемы, должен быть кратен 0,5
        [Property(Text = "Ws", Category = "W")]
        [PropertyOrder(80)]
            [ItemPropertySerializable]
        public double Ws
        {
            get { return _ws; }
            // Fractional values are accepted, as the SetDefault value 2.5 shows. As with the other
            // widths, only zero or less is rejected.
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _ws = value;
            }
        }
        
        [Property(Text = OpsAddinLocalizationDictionary.ИнтервалМеждуСтраницами, Category = "H")]
        [PropertyOrder(9)]
            [ItemPropertySerializable]
        public double DistanceBetweenPage
        {
            get { return _distanceBetweenPage; }
            // Starts at 35 from its field, so it is valid even before SetDefault runs.
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _distanceBetweenPage = value;
            }
        }
        //Высота всего блока схемы, должен быть кратен 5
        [Property(Text = "H", Category = "H")]
        [PropertyOrder(9)]
        [ItemPropertySerializable]
        public double H
        {
            get { return _h; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _h = value;
            }
        }

        //Высота верхней части блока диаметра, должен быть кратен 5, должен быть как минимум 2 раза вписан в H
        [Property(Text = "H1", Category = "H")]
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        public double H1
        {
            get { return _h1; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _h1 = value;
            }
        }

        //Высота нижней части блока диаметра, должен быть кратен 5, должен быть как минимум 2 раза вписан в H
        [Property(Text = "H2", Category = "H")]
        [PropertyOrder(20)]
            [ItemPropertySerializable]
        public double H2
        {
            get { return _h2; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _h2 = value;
            }
        }

        //Высота третьего блока схемы(блок тип), должен быть кратен 5
        [Property(Text = "H3", Category = "H")]
        [PropertyOrder(60)]
        [ItemPropertySerializable]
        public double H3
        {
            get { return _h3; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _h3 = value;
            }
        }
        //Высота четвёртого блока схемы(блок цепь), должен быть кратен 5
        [Property(Text = "H4", Category = "H")]
        [PropertyOrder(61)]
        [ItemPropertySerializable]
        public double H4
        {
            get { return _h4; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _h4 = value;
            }
        }

        
         //Высота пятого блока схемы(блок состояния), должен быть кратен 5
        [Property(Text = "H5", Category = "H")]
        [PropertyOrder(62)]
        [ItemPropertySerializable]
        public double H5
        {
            get { return _h5; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _h5 = value;
            }
        }

        /// <summary>
        ///Отступ веток УЗ/КЗ по оси X
        /// </summary>
        [Property(Text = OpsAddinLocalizationDictionary.ОтступВеткиУЗКЗПоОсиX, Category = OpsCoreLocalizationDictionary.Отчеты)]
        [PropertyOrder(1)]
        [ItemPropertySerializable]
        public double StepShortCircDevX
        {
            get { return _stepShortCircDevX; }
            // A value above zero is stored and anything else leaves the offset unchanged. This is
            // the same rule the other setters express with an early return.
            set { if (value > 0) _stepShortCircDevX = value; }
        }

        /// <summary>
        /// Отступ веток УЗ/КЗ по оси  Y 
        /// </summary>
        [Property(Text = OpsAddinLocalizationDictionary.ОтступВеткиУЗКЗПоОсиY, Category = OpsCoreLocalizationDictionary.Отчеты)]
        [PropertyOrder(2)]
        [ItemPropertySerializable]
        public double StepShortCircDevY
        {
            get { return _stepShortCircDevY; }
            // Same rule as the X offset. The two offsets are independent, so each keeps its own
            // last accepted value.
            set { if (value > 0) _stepShortCircDevY = value; }
        }

        //Габаритный диаметр блока диаметра, должен быть кратен 5
        [Property(Text = "D1", Category = "D")]
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        public double D1
        {
            get { return _d1; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _d1 = value;
            }
        }

        //Диаметр обозначения прибора в кольце (блок диаметра), не больше D1
        [Property(Text = "D2", Category = "D")]
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        public double D2
        {
            // Reading falls back to half of D1 whenever the stored value has reached D1. This can
            // happen after D1 is lowered: with _d2 = 12.5, setting D1 to 10 makes D2 read 5. A
            // value equal to D1 also passes the setter but reads as D1/2, so with D1 = 25 setting
            // D2 to 25 reads back 12.5.
            get { if (_d2 >= D1)
                    return D1/2;
                return _d2; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                // Values above the current D1 are dropped. When both diameters change, D1 has to
                // be set first or a larger D2 is lost.
                if (value > D1)
                {
                    return;
                }
                _d2 = value;
            }
        }

         /// <summary>
        /// Высота шрифта обозначения этажей
        /// </summary>
        [Property(Text = OpsAddinLocalizationDictionary.ВысотаШрифтаОбозначенияЭтажей, Category =PlatformLocalizationDictionary.Шрифт)]
        [PropertyOrder(15)]
        [ItemPropertySerializable]
        public double FontHeight
        {
            get { return _fontHeight; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _fontHeight = value;
            }
        }

        /// <summary>
        /// TextStyleValuesProvider supplies the grid choices. SetDefault puts in the first style
        /// the CAD text style manager reports, or an empty string when it reports none.
        /// </summary>
        [PropertyOrder(16)]
        [Property(Text = PlatformLocalizationDictionary.Имя,Category =PlatformLocalizationDictionary.Шрифт, TypeConverter = typeof (TextStyleValuesProvider))]
        [ItemPropertySerializable]
        public string StyleName { get; set; }


        [Property(Text = OpsAddinLocalizationDictionary.ВысотаШрифтаВыносокОборудования, Category = PlatformLocalizationDictionary.Шрифт)]
        [PropertyOrder(10)]
        [ItemPropertySerializable]
        public double NoteFontHeight
        {
            get { return _noteFontHeight; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _noteFontHeight = value;
            }
        }

        [Property(Text = OpsAddinLocalizationDictionary.ВысотаВыносокОборудования,
            Description = OpsAddinLocalizationDictionary.ВысотаУстановкиВыносокОборудования,
            Category = PlatformLocalizationDictionary.Шрифт)]
        [PropertyOrder(20)]
        [ItemPropertySerializable]
        public double NoteHeight
        {
            // Keeps its field value of 4 until SetDefault sets it to 5, and like the other sizes
            // ignores zero or less.
            get { return _noteHeight; }
            set
            {
                if (value <= 0)
                {
                    return;
                }
                _noteHeight = value;
            }
        }

        //Вариант строения схемы
        [Property(Text = OpsAddinLocalizationDictionary.ВариантСтруктурнойСхемы, Category = StudioKitLocalizationDictionary.Схема)]
        [PropertyOrder(11)]
        [ItemPropertySerializable]
        public OpsSchemaReportType ReportType { get; set; } = OpsSchemaReportType.SHORT;

        #endregion

        #region Слои

        /// <summary>
        /// Each layer settings object is created together with the instance, so
        /// InitDefaultLayersData and RestLayers can call into all ten without null checks. These
        /// objects carry no serialization attribute; their values are saved through the flat
        /// properties in the region below.
        /// </summary>
        [PropertyOrder(0)]
        [Property(Text = OpsAddinLocalizationDictionary.ШлейфовыеПодключения, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings TrainLayer { get; set; } = new OpsSchemaLayerSettings();

        [PropertyOrder(1)]
        [Property(Text = OpsAddinLocalizationDictionary.ШлейфовыеПодключенияРадиоканал, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings RadioTrainLayer { get; set; } = new OpsSchemaLayerSettings();

        [PropertyOrder(2)]
        [Property(Text = OpsAddinLocalizationDictionary.ШлейфовыеПодключенияВывод, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings OutputTrainLayer { get; set; } = new OpsSchemaLayerSettings();

        [PropertyOrder(3)]
        [Property(Text = OpsAddinLocalizationDictionary.ИнтерфейсноеПодключение, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings InterfaceLayer { get; set; } = new OpsSchemaLayerSettings();

        [PropertyOrder(4)]
        [Property(Text = OpsAddinLocalizationDictionary.ИнтерфейсноеПодключениеРадиоканал, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings RadioInterfaceLayer { get; set; } = new OpsSchemaLayerSettings();

        [PropertyOrder(5)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ЭлектрическоеПодключение, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings ElectricLayer { get; set; } = new OpsSchemaLayerSettings();

        [PropertyOrder(6)]
        [Property(Text = ObjectLibOpsLocalizationDictionary.ПортовоеПодключение, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings PortLayer { get; set; } = new OpsSchemaLayerSettings();

        /// 2.3.3 
        [PropertyOrder(7)]
        [Property(Text = PlatformLocalizationDictionary.Оборудование, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings EquipmentLayer { get; set; } = new OpsSchemaLayerSettings();

        /// <summary>
        /// 2.3.3 блок ППК/СУ
        /// </summary>
        [PropertyOrder(8)]
        [Property(Text = OpsAddinLocalizationDictionary.ППК_СУ, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings ShellLayer { get; set; } = new OpsSchemaLayerSettings();

        /// <summary>
        /// 2.3.3 Блок помещения
        /// </summary>
        [PropertyOrder(9)]
        [Property(Text = WireCommonLocalizationDictionary.ПомещениеПодключенияПожарныхШлейфов, Category = OpsAddinLocalizationDictionary.НастройкиСлоев)]
        public OpsSchemaLayerSettings RoomLayer { get; set; } = new OpsSchemaLayerSettings();

      
        #region слои (старые)

        //Слой шлейфовых подключений
        [ItemPropertySerializable]
        public string TrainLayerName
        {
            // Flat accessors that read and write straight through to TrainLayer. Assigning a new
            // object to TrainLayer therefore changes what these return, and a value loaded into
            // them lands in whichever object TrainLayer holds at that moment.
            get { return TrainLayer.LayerName; }
            set { TrainLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor TrainLayerColor
        {
            get { return TrainLayer.LayerColor; }
            set { TrainLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool TrainIsPrintable
        {
            get { return TrainLayer.IsPrintable; }
            set { TrainLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh TrainLayerLineWeigh
        {
            get { return TrainLayer.LayerLineWeigh; }
            set { TrainLayer.LayerLineWeigh = value; }
        }

        //Слой шлейфовых подключений с радиоканалом
        [ItemPropertySerializable]
        public string RadioTrainLayerName
        {
            // The same pass-through pattern applies to the radio train layer and, below, to each
            // of the other eight layers: name, color, printable flag and line weight per layer.
            get { return RadioTrainLayer.LayerName; }
            set { RadioTrainLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor RadioTrainLayerColor
        {
            get { return RadioTrainLayer.LayerColor; }
            set { RadioTrainLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool RadioTrainIsPrintable
        {
            get { return RadioTrainLayer.IsPrintable; }
            set { RadioTrainLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh RadioTrainLayerLineWeigh
        {
            get { return RadioTrainLayer.LayerLineWeigh; }
            set { RadioTrainLayer.LayerLineWeigh = value; }
        }

        //Слой шлейфового вывода
        [ItemPropertySerializable]
        public string OutputTrainLayerName
        {
            get { return OutputTrainLayer.LayerName; }
            set { OutputTrainLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor OutputTrainLayerColor
        {
            get { return OutputTrainLayer.LayerColor; }
            set { OutputTrainLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool OutputTrainIsPrintable
        {
            get { return OutputTrainLayer.IsPrintable; }
            set { OutputTrainLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh OutputTrainLayerLineWeigh
        {
            get { return OutputTrainLayer.LayerLineWeigh; }
            set { OutputTrainLayer.LayerLineWeigh = value; }
        }

        //Интерфейсный слой
        [ItemPropertySerializable]
        public string InterfaceLayerName
        {
            get { return InterfaceLayer.LayerName; }
            set { InterfaceLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor InterfaceLayerColor
        {
            get { return InterfaceLayer.LayerColor; }
            set { InterfaceLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool InterfaceIsPrintable
        {
            get { return InterfaceLayer.IsPrintable; }
            set { InterfaceLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh InterfaceLayerLineWeigh
        {
            get { return InterfaceLayer.LayerLineWeigh; }
            set { InterfaceLayer.LayerLineWeigh = value; }
        }

        //Радио интерфейсный слой
        [ItemPropertySerializable]
        public string RadioInterfaceLayerName
        {
            get { return RadioInterfaceLayer.LayerName; }
            set { RadioInterfaceLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor RadioInterfaceLayerColor
        {
            get { return RadioInterfaceLayer.LayerColor; }
            set { RadioInterfaceLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool RadioInterfaceIsPrintable
        {
            get { return RadioInterfaceLayer.IsPrintable; }
            set { RadioInterfaceLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh RadioInterfaceLayerLineWeigh
        {
            get { return RadioInterfaceLayer.LayerLineWeigh; }
            set { RadioInterfaceLayer.LayerLineWeigh = value; }
        }

        //Электрический слой
        [ItemPropertySerializable]
        public string ElectricLayerName
        {
            get { return ElectricLayer.LayerName; }
            set { ElectricLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor ElectricLayerColor
        {
            get { return ElectricLayer.LayerColor; }
            set { ElectricLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool ElectricIsPrintable
        {
            get { return ElectricLayer.IsPrintable; }
            set { ElectricLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh ElectricLayerLineWeigh
        {
            get { return ElectricLayer.LayerLineWeigh; }
            set { ElectricLayer.LayerLineWeigh = value; }
        }

        //Портовый слой
        [ItemPropertySerializable]
        public string PortLayerName
        {
            get { return PortLayer.LayerName; }
            set { PortLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor PortLayerColor
        {
            get { return PortLayer.LayerColor; }
            set { PortLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool PortIsPrintable
        {
            get { return PortLayer.IsPrintable; }
            set { PortLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh PortLayerLineWeigh
        {
            get { return PortLayer.LayerLineWeigh; }
            set { PortLayer.LayerLineWeigh = value; }
        }

        //Слой блока оборудования
        [ItemPropertySerializable]
        public string EquipmentLayerName
        {
            get { return EquipmentLayer.LayerName; }
            set { EquipmentLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor EquipmentLayerColor
        {
            get { return EquipmentLayer.LayerColor; }
            set { EquipmentLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool EquipmentIsPrintable
        {
            get { return EquipmentLayer.IsPrintable; }
            set { EquipmentLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh EquipmentLayerLineWeigh
        {
            get { return EquipmentLayer.LayerLineWeigh; }
            set { EquipmentLayer.LayerLineWeigh = value; }
        }

        //Слой блока ППК/СУ
        [ItemPropertySerializable]
        public string ShellLayerName
        {
            get { return ShellLayer.LayerName; }
            set { ShellLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor ShellLayerColor
        {
            get { return ShellLayer.LayerColor; }
            set { ShellLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool ShellIsPrintable
        {
            get { return ShellLayer.IsPrintable; }
            set { ShellLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh ShellLayerLineWeigh
        {
            get { return ShellLayer.LayerLineWeigh; }
            set { ShellLayer.LayerLineWeigh = value; }
        }

        //Слой блока помещения
        [ItemPropertySerializable]
        public string RoomLayerName
        {
            get { return RoomLayer.LayerName; }
            set { RoomLayer.LayerName = value; }
        }

        [ItemPropertySerializable]
        public CwColor RoomLayerColor
        {
            get { return RoomLayer.LayerColor; }
            set { RoomLayer.LayerColor = value; }
        }

        [ItemPropertySerializable]
        public bool RoomIsPrintable
        {
            get { return RoomLayer.IsPrintable; }
            set { RoomLayer.IsPrintable = value; }
        }

        [ItemPropertySerializable]
        public LineWeigh RoomLayerLineWeigh
        {
            get { return RoomLayer.LayerLineWeigh; }
            set { RoomLayer.LayerLineWeigh = value; }
        }

        #endregion Слои (старые)

        #endregion

        #region IPropertyGridImageProvider Members

        /// <summary>
        ///   Картинка для отображения в PropertyGrid-е
        /// </summary>
        public IImageSource PropertyGridImage
        {
            get
            {
                // The image is looked up in the shared image source cache on every read rather
                // than kept in the instance.
                return CwPlatform.ResolveNotNull<IImageSourceCache>().GetImage(Prisarix.OPS.AddIn.Images.OpsSchema);
            }
        }

        /// <summary>
        ///   Событие возникает, когда изменилась картинка для отображения в PropertyGrid-е
        /// </summary>
        public event EventHandler PropertyGridImageChanged;

        /// <summary>
        /// The handler is copied into a local first, so a subscriber removed between the null check
        /// and the call cannot make the call hit null. With no subscribers, nothing happens.
        /// </summary>
        public void OnPropertyGridImageChanged(EventArgs e)
        {
            var handler = PropertyGridImageChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        #endregion

        #region MENU COMMANDS

        /// <summary>
        /// Returns the same single command whether isReadOnly is true or false. Its click is routed
        /// to AddDeviceType.
        /// </summary>
        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var res = new List<ContextMenuCommandItem>();

            // The same localized text is used as both caption and tooltip.
            var addDeviceType = new ContextMenuCommandItem(
                "_addDeviceType",
                OpsAddinLocalizationDictionary.ДобавитьТипУстройств.GetLocalizedString(),
                null,
                null)
            {
                ToolTip = OpsAddinLocalizationDictionary.ДобавитьТипУстройств.GetLocalizedString()
            };
            addDeviceType.ClickDelegate = AddDeviceType;
            res.Add(addDeviceType);

            return res;
        }

        private void AddDeviceType(MenuItemClickEventArgs eventArgs)
        {
            // If there is no active data source, the null-conditional calls leave selected and
            // then dbModelDeviceType null, and the method returns without changes.
            var dataSource = Prisarix.Data.AddIn.GetActiveSource(CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().DeviceAssembly);
            // SelectPredicate is passed to the picker so that device types already added are left
            // out of the choices.
            var selected = dataSource?.UserSelect(typeof(DbOpsDeviceType), SelectPredicate);
            // The pick is unwrapped from IItemObject. A cancelled pick, or a selection that is not
            // a DbOpsDeviceType, ends up null here.
            var dbModelDeviceType = (selected as IItemObject)?.Object as DbOpsDeviceType;

            if (dbModelDeviceType == null)
            {
                return;
            }

            // The picked type is wrapped in a new OpsSchemaDeviceType and appended. From then on
            // it appears in GetDeviceTypes and is hidden by SelectPredicate the next time the
            // picker opens.
            var returnedModelDeviceType = new OpsSchemaDeviceType(dbModelDeviceType);
            Children.Add(returnedModelDeviceType);
        }

        /// <summary>
        /// Objects that are not DbOpsDeviceType always pass. A device type is refused when some
        /// existing child has a DeviceTypeId equal to its DbId. For example, with children for ids
        /// 3 and 7, type 7 is hidden and type 5 is offered. Each call scans all children in order.
        /// </summary>
        private bool SelectPredicate(object obj)
        {
            var ddm = obj as DbOpsDeviceType;

            if (ddm == null)
            {
                return true;
            }

            foreach (var model in GetChildren<OpsSchemaDeviceType>())
            {
                if (model.DeviceTypeId == ddm.DbId)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives other code in the assembly the same device-type children that SelectPredicate
        /// checks against.
        /// </summary>
        internal List<OpsSchemaDeviceType> GetDeviceTypes()
        {
            return GetChildren<OpsSchemaDeviceType>();
        }

        #endregion

    }
}
