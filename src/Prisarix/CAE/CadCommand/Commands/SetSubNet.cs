/*
 * A CAD command that has the user select a subnet on screen through the injected subnet extractor,
 * which must be non-null at construction.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.CAE.CadCommand.Commands;

/// <summary>
///     Команда установка подсети.
/// </summary>
[CadCommand]
public sealed class SetSubNet : ICadCommand
{
    private readonly IWsSubNetExtractor _wsSubNetExtractor;

    public SetSubNet(IWsSubNetExtractor wsSubNetExtractor)
    {
        Guard.ThrowIf.Argument.IsNull(wsSubNetExtractor);
        _wsSubNetExtractor = wsSubNetExtractor;
    }

    public string Group => "CWP_TOOLBAR_CMDS";

    public string Name => "WS_SET_SUBNET";

    /// <summary>
    /// ArxUi makes this the only command type in this set that is neither CadNet nor CadNetUi.
    /// </summary>
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ArxUi;

    public void Invoke() => _wsSubNetExtractor.SelectSubNetOnScreen();
}
