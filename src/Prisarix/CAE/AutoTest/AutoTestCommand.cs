/*
 * A command that is always supported, visible and enabled and ignores any target. Running it only
 * asks the injected auto-test runner to show its tests form.
 */
using Prisarix.Controls.UI.AutoTest;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.AutoTest;

public sealed class AutoTestCommand : ICommand
{
    private readonly IAutoTestRunner _autoTestRunner;
    public AutoTestCommand(IAutoTestRunner autoTestRunner)
    {
        Guard.ThrowIf.Argument.IsNull(autoTestRunner);

        this._autoTestRunner = autoTestRunner;
    }
    public bool Supported => true;
    public bool IsVisible => true;
    public bool Enabled => true;
    public object Target { get => null; set { } }
    public void Do() => _autoTestRunner.ShowAutoTestsForm();
}
