/*
 * Provides a spec-table row for register heating devices, built on HtDeviceSpecObject with or
 * without a device.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.Localization;
using RST = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.Heating.Nets;
/// <summary>
///   Спецификация для регистров
/// </summary>
[SpecTable(Text = HtNetsLocalizationDictionary.Регистры, Category = HtNetsLocalizationDictionary.ОтопительныеПриборы)]
public class HtSmoothPipesCaseSpecObject : HtDeviceSpecObject
{
  /// <summary>
  ///   Конструктор для всего что угодно
  /// </summary>
  public HtSmoothPipesCaseSpecObject() : base(null)
  {
  }
  /// <summary>
  ///   Конструктор для прочего
  /// </summary>
  public HtSmoothPipesCaseSpecObject(HeatingReDrawableDevice device) : base(device)
  {
  }
  /// <summary>
  ///   Вид регистра
  /// </summary>
  [SpecField(Text = HtDbLocalizationDictionary.ВидРегистра)]
  public SmoothPipesCase SmoothPipesCase
  {
    // Returns null when the stored device is null or is not a SmoothPipesCase, because the cast
    // uses as.
    get { return _device as SmoothPipesCase; }
  }
  /// <summary>
  /// The default description is the localized register text, looked up on each call.
  /// </summary>
  protected override string GetDefaultDescription() => RST.GetLocalizedString(HtNetsLocalizationDictionary.Регистр);
}
