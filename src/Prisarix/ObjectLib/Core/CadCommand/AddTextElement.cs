/*
 * Registers a modal CAD command that creates a text element through the factory once the current
 * document passes isModalSpaceOfCurrentDoc. If the check fails, the shared error message is shown
 * and the factory is not called.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces;

namespace Prisarix.ObjectLib.Core.CadCommand;

[CadCommand]
public sealed class AddTextElement : ICadCommand
{
    private readonly IAcadArxService _acadArxService;
    private readonly ICaeErrorMessages _caeErrorMessages;
    private readonly IScsTextElementFactory _scsTextElementFactory;

    public AddTextElement(IAcadArxService acadArxService, ICaeErrorMessages caeErrorMessages, IScsTextElementFactory scsTextElementFactory)
    {
        // Null dependencies are rejected here at construction, so Invoke can call them without
        // checks of its own.
        Guard.ThrowIf.Argument.IsNull(acadArxService);
        Guard.ThrowIf.Argument.IsNull(caeErrorMessages);
        Guard.ThrowIf.Argument.IsNull(scsTextElementFactory);

        _acadArxService = acadArxService;
        _caeErrorMessages = caeErrorMessages;
        _scsTextElementFactory = scsTextElementFactory;
    }

    public string Group => "CWP_CAE_TOOLBAR_CMDS";
    public string Name => "CW_ADD_TEXT_ELEMENT";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.CmdModal;

    public void Invoke()
    {
        if (!_acadArxService.isModalSpaceOfCurrentDoc())
        {
            _caeErrorMessages.NotModalSpaceError();
            return;
        }

        _scsTextElementFactory.Create();
    }
}
