/*
 * Defines the boiler-output heating input of a heating net, plus two property-visibility filters.
 * Nearly every IHeatingInput member forwards to the Boiler inherited from TbBoilerInOut, so
 * reading or setting one here reads or changes the boiler itself. GenerateModelObjects turns the
 * element into a single ElementModel for the building model, built from the UGO data of the main
 * owning node. The Calculated properties are plain stored values, shown read-only in the property
 * grid in the order their PropertyOrder values give.
 */
using System.Collections.Generic;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Localization;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Utils.Point3d;

namespace Prisarix.Heating.Nets.HeatingInput
{

/// <summary>
/// Registered under UgoTypes.ВыходыКотла with the Version constant below. The attribute text uses
/// the same localization key that the constructor uses for TitleName.
/// </summary>
[UgoType(UgoTypes.ВыходыКотла, Text = PipingDBLocalizationDictionary.ТепловаяНагрузкаРотация, Version = TbBoilerOutput.Version)]
public class TbBoilerOutput : TbBoilerInOut, IHeatingInput
{
    #region Fields

    /// <summary>
    /// Supplied as the Version of the UgoType attribute on this class.
    /// </summary>
    public const int Version = 7;

    #endregion

    #region Constructors

    public TbBoilerOutput(IAcadNet net) : base(net)
    {
        TitleName = LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.ТепловаяНагрузкаРотация);
    }

    #endregion

    #region Properties

    /// <summary>
    /// The caption template uses a different localization key from TitleName.
    /// </summary>
    protected override string TitleTemplateString => LocalizationManagerExtension.GetLocalizedString(PipingDBLocalizationDictionary.ТепловаяНагрузкаРотацияПодпись);

    #endregion

    #region IAcadObject Members

    /// <summary>
    /// Returns an empty list when the element has no main node, or when that node has no UGO data
    /// of type КотёлВыходы. Otherwise it returns one ElementModel centred at (0, 0, Height) on the
    /// node's layer, whose view creator carries the title, the height and the boiler's feed
    /// temperature.
    /// </summary>
    public override List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
    {
        IAcadNode acadNode = MainAcadNodeOwner;
        if (acadNode == null)
        {
            return new List<IBuildingModelObject>();
        }

        WoUgoData? ugoData = GetUgoData(UgoTypes.КотёлВыходы, acadNode);
        if (!ugoData.HasValue)
        {
            return new List<IBuildingModelObject>();
        }

        ElementModel elementModel = new(this,
                                        new HeatingInputModelDwgViewCreator(ugoData.Value)
                                        {
                                            TitleName = TitleName,
                                            Level = Height,
                                            FeedTemperature = Boiler.FeedTemperature
                                        })
                                    {
                                        Layer = acadNode.Layer, Center = new Point3d(0, 0, Height)
                                    };

        return new List<IBuildingModelObject> { elementModel };
    }

    #endregion

    #region IHeatingInput Members

    public BalancingRings BalancingRingsType
    {
        // Delegates to Boiler with no local copy, so the value always follows the boiler. The same
        // holds for the other forwarding properties below.
        get => Boiler.BalancingRingsType;
        set => Boiler.BalancingRingsType = value;
    }

    [NoteField(Text = Localization.HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали)]
    public double FeedTemperature
    {
        get => Boiler.FeedTemperature;
        set => Boiler.FeedTemperature = value;
    }

    public bool AutoSelectDiameters
    {
        get => Boiler.AutoSelectDiameters;
        set => Boiler.AutoSelectDiameters = value;
    }

    public bool AutoSelectRadiators
    {
        get => Boiler.AutoSelectRadiators;
        set => Boiler.AutoSelectRadiators = value;
    }

    public double AirTemperature
    {
        get => Boiler.AirTemperature;
        set => Boiler.AirTemperature = value;
    }

    public double Volume
    {
        get => Boiler.Volume;
        set => Boiler.Volume = value;
    }

    public int PumpDbId
    {
        get => Boiler.PumpDbId;
        set => Boiler.PumpDbId = value;
    }

    /// <summary>
    /// These three read-only members pass the boiler's own values straight through.
    /// </summary>
    public double Pressure => Boiler.Pressure;

    public double Feed => Boiler.Feed;

    public bool PumpDbExist => Boiler.PumpDbExist;

    /// <summary>
    /// The setter is public; ReadOnly applies only to the property grid. The PropertyOrder values
    /// list these five properties as return temperature 400, heat 410, flow 420, hydraulic
    /// resistance 430 and volume 440, whatever their order in the code.
    /// </summary>
    [NoteField(Text = Localization.HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали)]
    [PropertyOrder(400)]
    [UgoProperty]
    [Property(Text = Localization.HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, ReadOnly = true, Category = PlatformLocalizationDictionary.КлассСредстваИзмерений)]
    public double CalculatedReturnTemperature { get; set; }

    [NoteField(Text = Localization.HtNetsLocalizationDictionary.ПолнаяЕмкостьОборудованияVо_л)]
    [PropertyOrder(440)]
    [UgoProperty]
    [Property(Text = Localization.HtNetsLocalizationDictionary.ПолнаяЕмкостьОборудованияVо_л, ReadOnly = true, Category = PlatformLocalizationDictionary.КлассСредстваИзмерений)]
    public double CalculatedVolume { get; set; }

    [NoteField(Text = Localization.HtNetsLocalizationDictionary.ГидравлическоеСопротивлениеОборудованияИИсточникаТеплаdPо_Па)]
    [PropertyOrder(430)]
    [UgoProperty]
    [Property(Text = Localization.HtNetsLocalizationDictionary.ГидравлическоеСопротивлениеОборудованияИИсточникаТеплаdPо_Па, ReadOnly = true, Category = PlatformLocalizationDictionary.КлассСредстваИзмерений)]
    public double CalculatedHydralicResistanceDeviceAndHeat { get; set; }

    [NoteField(Text = Localization.HtNetsLocalizationDictionary.ПолныйРасходВодыВОборудованииGо_кг_ч)]
    [PropertyOrder(420)]
    [UgoProperty]
    [Property(Text = Localization.HtNetsLocalizationDictionary.ПолныйРасходВодыВОборудованииGо_кг_ч, ReadOnly = true, Category = PlatformLocalizationDictionary.КлассСредстваИзмерений)]
    public double CalculatedCoolantFlow { get; set; }

    [NoteField(Text = Localization.HtNetsLocalizationDictionary.ПолнаяМощностьВыделяемаяОборудованиемQпол_Вт)]
    [PropertyOrder(410)]
    [UgoProperty]
    [Property(Text = Localization.HtNetsLocalizationDictionary.ПолнаяМощностьВыделяемаяОборудованиемQпол_Вт, ReadOnly = true, Category = PlatformLocalizationDictionary.КлассСредстваИзмерений)]
    public double CalculatedHeat { get; set; }

    #endregion
}

namespace PropertyVisible
{
    /// <summary>
    /// Holds filter providers whose Visible value decides whether a dependent property is shown.
    /// </summary>
    public class PropertyVisible
    {
        #region Classes

        public sealed class HeatingInputIsPumpDbExist : IFilterPropertyProvider
        {
            #region Fields

            private readonly IHeatingInput _input;

            #endregion

            #region Constructors

            /// <summary>
            /// Guard rejects a null input at construction, so Visible can read it later without a
            /// null check.
            /// </summary>
            public HeatingInputIsPumpDbExist(IHeatingInput input)
            {
                Guard.ThrowIf.Argument.IsNull(input, nameof(input));
                _input = input;
            }

            #endregion

            #region IFilterPropertyProvider Members

            /// <summary>
            /// Evaluated on each read, so visibility tracks the input's current PumpDbExist.
            /// </summary>
            public bool Visible => _input.PumpDbExist;

            #endregion
        }

        /// <summary>
        /// Applies the same rule as HeatingInputIsPumpDbExist, but bound directly to a
        /// HeatingBoiler.
        /// </summary>
        public sealed class HeatingBoilerIsPumpDbExist : IFilterPropertyProvider
        {
            #region Fields

            private readonly HeatingBoiler _boi;

            #endregion

            #region Constructors

            public HeatingBoilerIsPumpDbExist(HeatingBoiler boi)
            {
                Guard.ThrowIf.Argument.IsNull(boi, nameof(boi));
                _boi = boi;
            }

            #endregion

            #region IFilterPropertyProvider Members

            public bool Visible => _boi.PumpDbExist;

            #endregion
        }

        #endregion
    }
}
}
