/*
 * Defines the drawing view that shows a heating-network input inside the building model, and the
 * creator that builds it. The creator is given a title, a feed temperature and a level. CreateView
 * then makes a HeatingInputModelDwgView for the model object's owner. CopyParamsToView moves those
 * three values onto the view after the base copy. The view shows them as read-only properties and
 * uses the title as its tree text.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System;
using System.ComponentModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;
using Prisarix.Heating.Nets.Calc;

namespace Prisarix.Heating.Nets;

/// <summary>
/// The UGO version is taken from the Version constant below, so the two change together.
/// </summary>
[UgoType(6523, Text = HtNetsLocalizationDictionary.ВходВСетьОтопления, Version = HeatingInputModelDwgView.Version, IsVisibleInUgoEditor = false)]
sealed class HeatingInputModelDwgView : ElementModelDwgView, IHeatingRingContainerObject
{
  public const         int         Version = 7;
  public HeatingInputModelDwgView(IAcadNet net) : base(net)
  {
  }

  /// <summary>
  /// All three displayed properties are marked read-only, because their values arrive through the
  /// creator rather than from editing the view.
  /// </summary>
  [UgoProperty]
  [Reflection.Property(Text = PlatformLocalizationDictionary.Name_, Category = PlatformLocalizationDictionary.Common, ReadOnly = true), PropertyOrder(10)]
  public override          string       TitleName        { get; set; }

  [UgoProperty]
  [Reflection.Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВПодающейМагистрали, Category = PlatformLocalizationDictionary.Common, ReadOnly = true), PropertyOrder(20)]
  public                   double       FeedTemperature  { get; set; }
  [UgoProperty]
  [Reflection.Property(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Common, ReadOnly = true), PropertyOrder(30)]
  public                   double       Level            { get; set; }

  /// <summary>
  /// No fallback is applied, so a null or empty TitleName gives the same tree text.
  /// </summary>
  public override          string       TreeText         => TitleName;
  public override          Enum         Image            => Images.inputImage;
  //==========================================
  //Не сохраняются
  //========================
  // IItemContainer
  public bool IsCanAddToObj { get; private set; }
  public bool IsCanRemoveObj { get; private set; }
  public bool IsCanUpObj { get; private set; }
  public bool IsCanDownObj { get; private set; }
}

sealed class HeatingInputModelDwgViewCreator : ElementModelDwgViewCreator
{
  public HeatingInputModelDwgViewCreator([NotNull] WoUgoData ugoData) : base(ugoData)
  {
  }
  //--------------------------------
  public string             TitleName       { get; set; }
  public double             FeedTemperature { get; set; }
  public double             Level           { get; set; }
  /// <summary>
  /// Base parameters are copied first. The input-specific values are set only when the view is a
  /// HeatingInputModelDwgView, so any other view type receives just the base copy.
  /// </summary>
  protected override void   CopyParamsToView(ElementModel modelObject, ElementModelDwgView view)
  {
    base.CopyParamsToView(modelObject, view);

    if (view is HeatingInputModelDwgView v)
    {
      v.TitleName         = TitleName;
      v.FeedTemperature   = FeedTemperature;
      v.Level             = Level;
    }
  }
  protected override IBuildingModelObjectDwgView CreateView(IAcadNet net, IBuildingModelObject modelObject)
  {
    return CreateWoObject<HeatingInputModelDwgView>(net, modelObject.Owner);
  }
}
