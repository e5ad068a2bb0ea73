/*
 * Registers a module-level CAD command, allowed to run outside a project, that opens the auto-test
 * launch window by delegating to the injected test runner; it holds no other state.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Controls.UI.AutoTest;
using Attribute = System.Attribute;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
/// Команда вызова окна запуска автотестов
/// </summary>
[CadCommand, InvokeOutsideProject]
public sealed class AutoTest :
  ICadCommand
{
  private readonly IAutoTestRunner _autoTestRunner;

  public AutoTest(IAutoTestRunner autoTestRunner) => _autoTestRunner = autoTestRunner;

  #region ICadCommand

  public string Group => "CWP_TOOLBAR_CMDS";

  public string Name => "CW_AT";

  public CadCommandTypeEnum Type => CadCommandTypeEnum.CadModule;

  public void Invoke() => _autoTestRunner.ShowAutoTestsForm();

  #endregion
}
