/*
 * Draw command that places a link marker. It reads the setup data stored under the LINK_MARKER
 * key, creates a new net, and has the object factory build the object on that net with its 2D
 * graphic shown. Nothing is created when the lookup does not return E_OK.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;

namespace Prisarix.CAE.CadCommand.Commands;

[CadCommand]
public sealed class AddMarker : ICadCommand
{
    private const string LinkMarker = "LINK_MARKER";

    private readonly IWoUgoManager _woUgoManager;
    private readonly IWoObjectFactory _woObjectFactory;

    private readonly IAcadNetFactory _acadNetFactory;

    public AddMarker(IWoUgoManager woUgoManager, IWoObjectFactory woObjectFactory, IAcadNetFactory acadNetFactory)
    {
        _woUgoManager = woUgoManager;
        _woObjectFactory = woObjectFactory;
        _acadNetFactory = acadNetFactory;
    }

    public string Group => "CWP_TOOLBAR_CMDS";
    public string Name => "CW_ADD_MARKER";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.DRAW;

    public void Invoke()
    {
        // This default value is replaced by the out argument of GetUgoData.
        var setupData = new WoUgoData();
        if (_woUgoManager.GetUgoData(LinkMarker, out setupData) != ErrCode.E_OK)
            return;
        
        var acadNet = _acadNetFactory.NewNet();
        _woObjectFactory.CreateObject(acadNet, setupData, wrapper => wrapper.WoElement.Show2DUgo = true, true);
    }
}
