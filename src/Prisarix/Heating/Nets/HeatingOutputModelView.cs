/*
 * Defines the drawing view of a heating-network outlet in the building model, and the creator that
 * fills it. HeatingOutput.GenerateModelObjects sets the creator's title, level and return
 * temperature. CreateView then makes a HeatingOutputModelDwgView for the model object's owner, and
 * CopyParamsToView copies the three values onto it after the base parameters. The view shows them
 * read-only and uses the title as its tree text.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Heating.Nets;

/// <summary>
/// The registered UGO version comes from the Version constant, so it must change with it.
/// </summary>
[UgoType(6524, Text = HtNetsLocalizationDictionary.ВыходИзСетиОтопления, Version = HeatingOutputModelDwgView.Version, IsVisibleInUgoEditor = false)]
sealed class HeatingOutputModelDwgView : ElementModelDwgView
{
  public const int Version = 7;
  public HeatingOutputModelDwgView(IAcadNet net) : base(net)
  { }
  [UgoProperty]
  [Reflection.Property(Text = PlatformLocalizationDictionary.Name_, Category = PlatformLocalizationDictionary.Common, ReadOnly = true), PropertyOrder(10)]
  public override          string       TitleName                 { get; set; }

  [UgoProperty]
  [Reflection.Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, Category = PlatformLocalizationDictionary.Common, ReadOnly = true), PropertyOrder(20)]
  public                   double       ReturnTemperature         { get; set; }


  [UgoProperty]
  [Reflection.Property(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Common, ReadOnly = true), PropertyOrder(30)]
  public                   double       Level                     { get; set; }
  public override          string       TreeText                  => TitleName;
  public override          Enum         Image                     => Images.outputImage;
  //==========================================
  //Не сохраняются
  //========================
  // IItemContainer
  public bool IsCanAddToObj  { get; private set; }
  public bool IsCanRemoveObj { get; private set; }
  public bool IsCanUpObj     { get; private set; }
  public bool IsCanDownObj   { get; private set; }
}

class HeatingOutputModelDwgViewCreator : ElementModelDwgViewCreator
{
  public HeatingOutputModelDwgViewCreator(WoUgoData ugoData ) : base(ugoData)
  {
  }
  //-------------------------------
  //Новые свойства
  public string             TitleName       { get; set; }
  /// <summary>
  /// ReturnTemperature is copied as given, because the positive-only check lives in HeatingOutput's
  /// setter and not here.
  /// </summary>
  public double             ReturnTemperature { get; set; }
  public double             Level           { get; set; }
  /// <summary>
  /// Base parameters are copied first. The outlet values are set only when the view is a
  /// HeatingOutputModelDwgView; any other view keeps just the base copy.
  /// </summary>
  protected override void   CopyParamsToView(ElementModel modelObject, ElementModelDwgView view)
  {
    base.CopyParamsToView(modelObject, view);

    if (view is HeatingOutputModelDwgView v)
    {
      v.TitleName       = TitleName;
      v.ReturnTemperature = ReturnTemperature;
      v.Level           = Level;
    }

  }
  protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
  {
    return CreateWoObject<HeatingOutputModelDwgView>(net, modelObject.Owner);
  }
}
