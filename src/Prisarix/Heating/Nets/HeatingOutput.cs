/*
 * Represents the outlet of a heating network as a drawing object with a return water temperature,
 * and turns it into a building-model element. GenerateModelObjects reads the UGO data and hands
 * the title, level and return temperature to a HeatingOutputModelDwgViewCreator. It wraps that
 * creator in a HeatingOutputElementModel on the same layer and places the element at the area
 * position raised by the level. The tooltip lists the name, the return temperature and the
 * absolute height.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.Markers;
using Prisarix.Common.Nets;
using Prisarix.CAE.Module;
using Prisarix.Acad.Objects;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Prisarix.Utils.Point3d;
using RST = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.Heating.Nets;

[HeatingInputOutputNamesCache]
[UgoType(6521, Text = HtNetsLocalizationDictionary.ВыходИзСетиОтопления, Version = HeatingOutput.Version)]
public sealed class HeatingOutput : HeatingInOut, IHeatingOutput, IBuildingModelObjectProvider
{
  public  const         int    Version = 6;

  public HeatingOutput(IAcadNet net, Platform.Platform.IContainer container) : base(net, container)
  {

  }
  public HeatingOutput(IAcadNet net) :this(net, CwPlatform.ResolveNotNull<Platform.Platform.IContainer>())
  {
  }
  // Параметры 

  private              double _returnTemperature = 70;
  [UgoProperty]
  [Reflection.Property(Text = HtNetsLocalizationDictionary.ТемператураВодыВОбратнойМагистрали, Category = PlatformLocalizationDictionary.Common), PropertyOrder(100)]
  public double ReturnTemperature
  {
    get => _returnTemperature;
    // Zero, negative and NaN values are ignored and the previous value is kept; for example,
    // setting -5 leaves the default of 70 in place.
    set { if (value > 0) _returnTemperature = value; }
  }

  public override Enum  Image => Images.outputImage;

  protected override string GetTooltipString()
  {
    StringBuilder sb = new  StringBuilder();
    sb.AppendLine(String.Format(RST.GetLocalizedString(HtNetsLocalizationDictionary.Выход__0_), TitleName));
    sb.AppendLine(String.Format(RST.GetLocalizedString(HtNetsLocalizationDictionary.ТемператураT__C___0_), DoubleParser.ToString(ReturnTemperature, (string)null)));
    // The height line passes Level through GetFormatedAbsolutHeightByRelativeLevel rather than
    // printing it directly.
    sb.AppendLine(String.Format(RST.GetLocalizedString(HtNetsLocalizationDictionary.ВысотнаяОтметкаH_Мм__0_),this.GetFormatedAbsolutHeightByRelativeLevel(Level)));
    return sb.ToString();
  }

  //-------------------------
  #region IBuildingModelObjectProvider Members
  /// <summary>
  ///   Метод получения объекта модели здания
  /// </summary>
  public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
  {
    // When the UGO data cannot be read, no model object is produced and an empty list is returned
    // rather than null.
    if (GetUgoData(out WoUgoData ugoData) != ErrCode.Ok)
      return new List<IBuildingModelObject>();

    HeatingOutputElementModel elementModel = new
      HeatingOutputElementModel(this, new HeatingOutputModelDwgViewCreator(ugoData)
      {
        TitleName         = TitleName,
        Level             = Level,
        ReturnTemperature = ReturnTemperature
      })
      {
        Layer = Layer
      };

    // Level is added only to the Z coordinate. With AreaPosition (100, 200, 0) and Level 3000, the
    // element sits at (100, 200, 3000), turned by the UGO rotation.
    elementModel.MoveToPosition(AreaPosition + new Point3d(0, 0, Level), GetUgoRotation());

    return new List<IBuildingModelObject> { elementModel };
  }
  #endregion
}

sealed class HeatingOutputElementModel : ElementModel
{

  public HeatingOutputElementModel(IAcadObject owner, IBuildingModelObjectViewCreator creator) : base(owner, creator)
  {

  }
}
