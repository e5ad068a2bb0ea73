/*
 * Wraps an injected message box so that callers can raise one fixed, localized informational
 * notice. The constructor rejects a null box, and NotModalSpaceError shows the text and caption
 * with a single OK button.
 */
using Prisarix.Acad.Ifaces;
using Prisarix.CAE.Localization;
using Prisarix.Utils;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE
{
  [Component]
  public sealed class CaeErrorMessages : ICaeErrorMessages
  {
    private readonly IMessageBox _messageBox;

    public CaeErrorMessages(IMessageBox messageBox)
    {
      // Failing here, at construction, keeps the later Show call from ever meeting a null box.
      Guard.ThrowIf.Argument.IsNull(messageBox, "messageBox");
      _messageBox = messageBox;
    }

    public void NotModalSpaceError()
    {
      _messageBox.Show(
        LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.СозданиеОбъектовВозможноТолькоВПространствеМодели),
        LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.СозданиеОбъектов),
        MessageBoxButton.OK,
        MessageBoxImage.Information);
    }
  }
}
