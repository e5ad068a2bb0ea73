/*
 * Registered in the CWP_HT_TOOLBAR_CMDS group as a Create command. Each Invoke asks the net
 * factory for a new net and passes it, with the flag true, to the object factory's
 * CreateCurveConnector. The selection is not read and nothing is kept afterwards.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Net;
using Guard;

namespace Prisarix.Piping.Common.CadCommand;

/// <summary>
///Добавляет кривую трубу
/// </summary>
[Prisarix.Acad.CadCommand.CadCommand]
public sealed class AddCurveTube : ICadCommand
{
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly IAcadNetFactory _acadNetFactory;

    public AddCurveTube(IWoObjectFactory woObjectFactory,
                        IAcadNetFactory acadNetFactory)
    {
        Guard.ThrowIf.Argument.IsNull(acadNetFactory);
        Guard.ThrowIf.Argument.IsNull(woObjectFactory);
        _woObjectFactory = woObjectFactory;
        _acadNetFactory = acadNetFactory;
    }

    public string Group => "CWP_HT_TOOLBAR_CMDS";

    public string Name => "CW_ADDTUBECURVE";

    public CadCommandTypeEnum Type => CadCommandTypeEnum.Create;

    public void Invoke()
    {
        _woObjectFactory.CreateCurveConnector(_acadNetFactory.NewNet(), true);
    }
}
