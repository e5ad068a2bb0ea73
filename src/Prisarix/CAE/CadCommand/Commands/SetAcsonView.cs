/*
 * A UI-type CAD command that asks the injected IWoAcsonGenerator to apply SetAcsonView. The
 * generator must be non-null at construction.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Предоставляет ось, определяющую систему координат рабочей области.
/// </summary>
[CadCommand]
public sealed class SetAcsonView : ICadCommand
{
    private readonly IWoAcsonGenerator _woAcsonGenerator;

    public SetAcsonView(IWoAcsonGenerator woAcsonGenerator)
    {
        Guard.ThrowIf.Argument.IsNull(woAcsonGenerator);
        _woAcsonGenerator = woAcsonGenerator;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    /// <summary>
    /// The name uses the WS_ prefix rather than the CW_ prefix used by most commands in this set.
    /// </summary>
    public string Name => "WS_SET_ACSO_VIEW";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.CadNetUi;

    public void Invoke() => _woAcsonGenerator.SetAcsonView();
}
