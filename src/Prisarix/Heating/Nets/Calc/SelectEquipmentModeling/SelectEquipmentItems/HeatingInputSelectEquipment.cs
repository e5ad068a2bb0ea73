/*
 * Presents a heating network's input for editing and checking in the property grid. Each editable
 * setting is written straight to the network's input or output object and saved at once; the name
 * goes to both. Calculated values are read from the network on each get. Two pump values get
 * warning icons through a generic image provider that runs a small check class chosen by type
 * parameter. Change notification is raised only from the name setter.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE.Desing;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Heating.Nets.Calc.Services;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
#pragma warning disable CS0618

using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.SelectEquipmentItems;

sealed class HeatingInputSelectEquipment : INetInput,INotifyPropertyChanged
{
    /// <summary>
    /// Every property reads or writes through this network, which the constructor guarantees is
    /// non-null.
    /// </summary>
    private readonly IHeatingCalcNetwork _calcNetwork;
    

    public HeatingInputSelectEquipment(IHeatingCalcNetwork calcNetwork)
    {
        ThrowIf.Argument.IsNull( calcNetwork, nameof( calcNetwork ) );
        _calcNetwork = calcNetwork;
    }

    private IHeatingInput Input => _calcNetwork.Input;

    private IHeatingOutput Output => _calcNetwork.Output;


    [PropertyOrder( 90 )]
    [Prisarix.Reflection.Property( Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Основные )]
    [TypeConverter( typeof(HeatingInputOutputNamesConverter))]
    public string Name
    {
        get => Input.TitleName;
        set
        {
            // Input and output share one title: both get the value and both are saved, so the
            // getter, which reads only the input, matches the output.
            Input.TitleName  = value;
            Output.TitleName = value;
            Input.Save();
            Output.Save();
            // The notification names TreeText, not Name, so listeners bound to TreeText get the
            // update; no other setter here raises PropertyChanged.
            OnPropertyChanged("TreeText");
        }
    }

    [PropertyOrder( 100 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали, Category = PlatformLocalizationDictionary.Основные )]
    public double FeedTemperature
    {
        get => Input.FeedTemperature;
        set
        {
            // As with the other settings, the value is saved immediately after assignment, so each
            // edit persists on its own.
            Input.FeedTemperature = value;
            Input.Save();
        }
    }

    [PropertyOrder( 105 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, Category = PlatformLocalizationDictionary.Основные )]
    public double ReturnTemperature
    {
        get => Output.ReturnTemperature;
        set
        {
            // Return temperature lives on the output object, so it is the output that is saved
            // here.
            Output.ReturnTemperature = value;
            Output.Save();
        }
    }

    [PropertyOrder( 110 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ТемператураВоздухаВПомещении, Category = PlatformLocalizationDictionary.Основные )]
    public double AirTemperature
    {
        get => Input.AirTemperature;
        set
        {
            Input.AirTemperature = value;
            Input.Save();
        }
    }

    [PropertyOrder( 140 )]
    [Prisarix.Reflection.Property( Text = PipingCommonLocalizationDictionary.АвтоматическийПодбор, Category = PlatformLocalizationDictionary.Основные, Description = PipingCommonLocalizationDictionary.ПодбиратьДиаметрыТрубНаЭтомУчасткеПриРасчетеСетиОтопления  )]
    public bool AutoSelectDiameters
    {
        get => Input.AutoSelectDiameters;
        set
        {
            Input.AutoSelectDiameters = value;
            Input.Save();
        }
    }

    [PropertyOrder( 150 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ПодбиратьПриборыОтопления, Category = PlatformLocalizationDictionary.Основные, Description = HtNetsLocalizationDictionary.ПодбиратьКоличествоСекцийИлиРазмерРадиатораПриРасчетеСетиОтопления )]
    public bool AutoSelectRadiators
    {
        get => Input.AutoSelectRadiators;
        set
        {
            Input.AutoSelectRadiators = value;
            Input.Save();
        }
    }

    [PropertyOrder( 160 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ЦиркуляционныеКольцаДляОтчетов, Category = PlatformLocalizationDictionary.Основные, Description = HtNetsLocalizationDictionary.ВыбранныеКольцаПозволяетВыбратьКольцаЦиркуляцииДляГидравлическихОтчетовЗаСчетЗаданияПараметра  )]
    public BalancingRings BalancingRingsType
    {
        get => Input.BalancingRingsType;
        set
        {
            Input.BalancingRingsType = value;
            Input.Save();
        }
    }

    #region Расчетные параметры

    [PropertyOrder( 100 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ПолнаяМощностьВыделяемаяОборудованиемQпол_Вт, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true )]
    public double Heat => _calcNetwork.GetHeat();

    [PropertyOrder( 110 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ПолныйРасходВодыВОборудованииGо_кг_ч, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true )]
    public double CoolantFlow => _calcNetwork.GetCoolantFlow();

    [PropertyOrder( 120 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ГидравлическоеСопротивлениеОборудованияИИсточникаТеплаdPо_Па, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true )]
    public double HydralicResistanceDeviceAndHeat => _calcNetwork.GetHydralicResistanceDeviceAndHeat();

    [PropertyOrder( 130 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.МинимальноеСопротивлениеУчасткаСОтопительнымиПриборамиdPgmin_Па, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true )]
    public double MinResistance => _calcNetwork.GetMinResistance();

    [PropertyOrder( 140 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ПолнаяЕмкостьОборудованияVо_л, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true )]
    public double Volume => _calcNetwork.GetFullVolume();

    [PropertyOrder( 150 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ДавлениеНасоса_Па, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true,
        PropertyImageProviderType = typeof(PumpPropertiesImageProvider<PressureCheck>) )]
    public double Pressure => _calcNetwork.Input.Pressure * 1000;

    [PropertyOrder( 160 )]
    [Prisarix.Reflection.Property( Text = HtNetsLocalizationDictionary.ПодачаНасоса_кг_ч, Category = PlatformLocalizationDictionary.РасчетныеПараметры, ReadOnly = true,
        PropertyImageProviderType = typeof(PumpPropertiesImageProvider<FeedCheck>) )]
    public double Feed => _calcNetwork.Input.Feed * 1000;

    [PropertyOrder( 200 )]
    [Prisarix.Reflection.Property( Text = PipingDBLocalizationDictionary.ЗапасНасосаПротивДавленияНаСекунду, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла )]
    public double PumpVolume
    {
        get => _calcNetwork.Input.Volume;
        set
        {
            // Pump reserve and pump id are stored on the input and saved on every set.
            _calcNetwork.Input.Volume = value;
            _calcNetwork.Input.Save();
        }
    }

    [PropertyOrder( 210 )]
    [Prisarix.Reflection.Property( Text = PipingDBLocalizationDictionary.Насос, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, EditorType = typeof(DbIdEditorT<DbPump>), HasResetMenuItem = true )]
    [TypeConverter( typeof(DbIdConverter<DbPump>) )]
    public int PumpDbId
    {
        get => _calcNetwork.Input.PumpDbId;
        set
        {
            _calcNetwork.Input.PumpDbId = value;
            _calcNetwork.Input.Save();
        }
    }

    /// <summary>
    /// Shared icon provider for the pump pressure and feed properties. T selects which check runs,
    /// and the new() constraint lets it create a fresh check on each call.
    /// </summary>
    private sealed class PumpPropertiesImageProvider<T> : IPropertyImageProvider
        where T : IHeatingInputSelectEquipmentCheck, new()
    {
        public PropertyImageInfo? GetImage( object? obj, string propertyName )
        {
            // Any other object gets no icon.
            if (obj is not HeatingInputSelectEquipment eq)
            {
                return null;
            }

            // A pump id of zero or less counts as no pump, and this warning takes priority over
            // the check.
            if (eq.Input.PumpDbId <= 0)
            {
                return new PropertyImageInfo( Images.Warning, HtNetsLocalizationDictionary.НаВводеНеЗаданНасос.GetLocalizedString() );
            }

            T check = new T();


            // A passing check means no icon; otherwise the check's own localized message is shown
            // with the warning image.
            if (check.Check( eq ))
            {
                return null;
            }

            return new PropertyImageInfo( Images.Warning, check.ErrorMessage );
        }
    }

    /// <summary>
    /// Contract for the pump checks: Check returns true when the pump is sufficient, and
    /// ErrorMessage is the text shown otherwise.
    /// </summary>
    private interface IHeatingInputSelectEquipmentCheck
    {
        bool Check( HeatingInputSelectEquipment eq );

        string ErrorMessage { get; }
    }

    private sealed class PressureCheck : IHeatingInputSelectEquipmentCheck
    {
        public bool Check( HeatingInputSelectEquipment eq )
        {
            ThrowIf.Argument.IsNull( eq, nameof( eq ) );
            // Passes when pressure covers resistance, equality included: a resistance of 9000
            // against Input.Pressure 12.5 (12500) passes, while 13000 would fail.
            return eq.HydralicResistanceDeviceAndHeat <= eq.Pressure;
        }

        public string ErrorMessage => HtNetsLocalizationDictionary.ДавленияНасосаНедостаточно.GetLocalizedString();
    }

    private sealed class FeedCheck : IHeatingInputSelectEquipmentCheck
    {
        public bool Check( HeatingInputSelectEquipment eq )
        {
            ThrowIf.Argument.IsNull( eq, nameof( eq ) );
            // Passes when feed is at least the coolant flow: Input.Feed 0.8 gives 800, which is
            // enough for a flow of 750 but not for 900.
            return eq.Feed >= eq.CoolantFlow;
        }

        public string ErrorMessage => HtNetsLocalizationDictionary.ПодачиНасосаНедостаточно.GetLocalizedString();
    }

    #endregion


    /// <summary>
    /// Same title as Name, read directly from the input.
    /// </summary>
    public string InputName => _calcNetwork.Input.TitleName;
    
    #region Implementation of INotifyPropertyChanged
    
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged( [CallerMemberName] string propertyName = null )
    {
        // Raised with the caller's member name unless a name is passed, as the Name setter does.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion
}
