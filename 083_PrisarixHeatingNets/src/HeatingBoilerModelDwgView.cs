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

/// <summary>
/// Boiler input element of the axonometric view. It is hidden from the symbol editor, and all its
/// data properties are read-only in the property grid.
/// </summary>
[UgoType( Version = Version, Text = typeof(HtNetsLocalizationDictionary), IsVisibleInUgoEditor = false, ToolKey = ToolKeys.ЭлементАксонометрии, FolderPath = ArmFolders.Aks, ArmId = ArmsSingleDoc.ВходВСетьОтопления )]
internal sealed class HeatingBoilerModelDwgView : ElementModelDwgView, IStructureCompose, IHeatingRingContainerObject
{
    /// <summary>
    /// View data version. It is separate from Device.Version.
    /// </summary>
    public const int Version = 7;

    public HeatingBoilerModelDwgView( IAcadNet net ) : base( net )
    {
    }

    [ObjectPropertyOrder( 10 )]
    [ObjectPropertyAcad]
    [Prisarix.Reflection.ObjectPropertyAttribute(Text = typeof(StdLocalizationDictionary), Category = typeof(HtNetsLocalizationDictionary), ReadOnly = true)]
    public string DbName { get; set; } = null!;

    [ObjectPropertyOrder( 20 )]
    [ObjectPropertyAcad]
    [Prisarix.Reflection.ObjectPropertyAttribute(Text = typeof(StdLocalizationDictionary), Category = typeof(AnyLocalizationDictionary), ReadOnly = true)]
    public override string TitleName { get; set; } = null!;

    [ObjectPropertyOrder( 30 )]
    [ObjectPropertyAcad]
    [Prisarix.Reflection.ObjectPropertyAttribute(Text = typeof(HtNetsLocalizationDictionary), Category = typeof(AnyLocalizationDictionary), ReadOnly = true)]
    public double FeedTemperature { get; set; }

    [ObjectPropertyOrder( 100 )]
    [ObjectPropertyAcad]
    [Prisarix.Reflection.ObjectPropertyAttribute(Text = typeof(HtNetsLocalizationDictionary), Category = typeof(AnyLocalizationDictionary), ReadOnly = true)]
    public double ReturnTemperature { get; set; }

    /// <summary>
    /// Shares order 30 with FeedTemperature, so their relative order in the grid is not fixed by
    /// this number.
    /// </summary>
    [ObjectPropertyOrder( 30 )]
    [ObjectPropertyAcad]
    [Prisarix.Reflection.ObjectPropertyAttribute(Text = typeof(PipingCommonLocalizationDictionary), Category = typeof(AnyLocalizationDictionary), ReadOnly = true)]
    public double Level { get; set; }
    
    /// <summary>
    /// The project tree shows this boiler under its title name.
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
    /// Private setters are never written here, so all four stay false.
    /// </summary>
    public bool IsCanAddToObj { get; private set; }
    public bool IsCanRemoveObj { get; private set; }
    public bool IsCanUpObj { get; private set; }
    public bool IsCanDownObj { get; private set; }
}
