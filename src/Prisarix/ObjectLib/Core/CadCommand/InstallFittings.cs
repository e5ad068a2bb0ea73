/*
 * Registers a modal command, allowed only while a plan is open, that asks the user to confirm
 * automatic selection of connecting elements. On Yes it runs the fitting installer and then
 * reports that the selection is complete. Both message boxes take their text and titles from the
 * localization dictionary at call time.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.CAE.CadCommand;
using Prisarix.ObjectLib.Core.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand, InvokeOnlyOnOpenPlan]
public sealed class InstallFittings : ICadCommand
{
    private readonly IMessageBox _messageBox;
    private readonly IScsFittingInstaller _scsFittingInstaller;
    
    public InstallFittings(IMessageBox messageBox, IScsFittingInstaller scsFittingInstaller)
    {
        Guard.ThrowIf.Argument.IsNull(scsFittingInstaller);
        Guard.ThrowIf.Argument.IsNull(messageBox);
        _messageBox = messageBox;
        _scsFittingInstaller = scsFittingInstaller;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";

    public string Name => "CW_INSTALL_FITTINGS";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;
    
    public void Invoke()
    {
        var message = LocalizationManagerExtension.GetLocalizedString(ObjectLibCoreLocalizationDictionary.ВыполнитьАвтоматическийПодборСоединительныхЭлементов);
        var title = LocalizationManagerExtension.GetLocalizedString(ObjectLibCoreLocalizationDictionary.ПодборЭлементов);

        // Any result other than Yes ends the command before the installer runs, so nothing is
        // changed.
        if (_messageBox.Show(message, title, MessageBoxButton.YesNo) != DialogResult.Yes)
        {
            return;
        }

        _scsFittingInstaller.InstallFittings();

        // The completion notice is shown only after InstallFittings returns, and it has only an OK
        // button.
        message = LocalizationManagerExtension.GetLocalizedString(ObjectLibCoreLocalizationDictionary.АвтоматическийПодборСоединительныхЭлементовЗавершен);
        title = LocalizationManagerExtension.GetLocalizedString(ObjectLibCoreLocalizationDictionary.АвтоматическийПодборЭлементов);
        _messageBox.Show(message, title, MessageBoxButton.OK);
    }
}
