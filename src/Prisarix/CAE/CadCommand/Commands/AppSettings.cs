/*
 * Registers a module-level CAD command, allowed to run outside a project, whose only action is to
 * ask the settings service to show the settings window.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Settings;
using Attribute = System.Attribute;

namespace Prisarix.CAE.CadCommand.Commands
{
  /// <summary>
  /// Команда вызова настроек
  /// </summary>
  [CadCommand, InvokeOutsideProject]
  public sealed class AppSettings :
    ICadCommand
  {
    private readonly ISettingsService _settingsService;

    public AppSettings(ISettingsService settingsService) => 
      _settingsService = settingsService;

    #region ICadCommand

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "CW_APP_SETTINGS";

    /// <summary>
    /// Module type alone, not combined with the project type as in the height commands.
    /// </summary>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadModule;

    public void Invoke() => _settingsService.ShowSettings();

    #endregion
  }
}
