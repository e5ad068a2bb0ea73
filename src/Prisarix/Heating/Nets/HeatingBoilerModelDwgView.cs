/*
 * Drawing view of a heating boiler, registered as UGO type 6539 and hidden from the UGO editor. It
 * shows the boiler's database name, title, supply and return water temperatures and height as
 * read-only properties. Its tree node uses the title as text and the input image as icon. All of
 * these values are written from outside, by the boiler view creator's parameter copy.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Common.Nets;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio;
using Prisarix.Data;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Heating.Nets.Calc;

namespace Prisarix.Heating.Nets;

[UgoType( 6539, Version = Version, Text = PipingCommonLocalizationDictionary.Котел, IsVisibleInUgoEditor = false )]
internal sealed class HeatingBoilerModelDwgView : ElementModelDwgView, IStructureCompose, IHeatingRingContainerObject
{
    /// <summary>
    /// The UgoType attribute above reads this value as the stored format version.
    /// </summary>
    public const int Version = 7;

    public HeatingBoilerModelDwgView( IAcadNet net ) : base( net )
    {
    }

    /// <summary>
    /// DbName and TitleName start as null and are filled by the creator's parameter copy, so
    /// anything that reads them earlier gets null.
    /// </summary>
    [Prisarix.Reflection.PropertyOrder( 10 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.DBName, Category = HtNetsLocalizationDictionary.ПараметрыИсточникаТепла, ReadOnly = true)]
    public string DbName { get; set; } = null!;

    [Prisarix.Reflection.PropertyOrder( 20 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Name_, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
    public override string TitleName { get; set; } = null!;

    [Prisarix.Reflection.PropertyOrder( 30 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
    public double FeedTemperature { get; set; }

    [Prisarix.Reflection.PropertyOrder( 100 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
    public double ReturnTemperature { get; set; }

    [Prisarix.Reflection.PropertyOrder( 30 )]
    [UgoProperty]
    [Prisarix.Reflection.Property(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Common, ReadOnly = true)]
    public double Level { get; set; }
    
    /// <summary>
    /// The tree label follows TitleName, so it is null until the title has been copied in.
    /// </summary>
    public override string TreeText
    {
        get { return TitleName; }
    }

    public override Enum? Image
    {
        get { return Images.inputImage; }
    }
    
    /// <summary>
    /// These flags have private setters that nothing in this class assigns, so all four stay false.
    /// </summary>
    public bool IsCanAddToObj { get; private set; }
    public bool IsCanRemoveObj { get; private set; }
    public bool IsCanUpObj { get; private set; }
    public bool IsCanDownObj { get; private set; }
}
