/*
 * Supplies the caption for the first-point height property, chosen on each read from the options'
 * DrawSlopeMode. ByAngle mode uses ВысотаОкончанияСдвига, and every other mode uses
 * ВысотаПервойТочки.
 */
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Reflection;
using Prisarix.Acad.Localization;
using Prisarix.Kit;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module.TraceRouter
{
  public sealed class PipeSettingsFirstPointHeightText : ITextPropertyBuilder
  {
    private readonly IRouteTraceOptions _settings;

    public PipeSettingsFirstPointHeightText(IRouteTraceOptions settings)
    {
      Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));

      _settings = settings;
    }
    public string Text => _settings.DrawSlopeMode != DrawSlopeMode.ByAngle ?
        LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ВысотаПервойТочки) :
        LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.ВысотаОкончанияСдвига);
  }
}
