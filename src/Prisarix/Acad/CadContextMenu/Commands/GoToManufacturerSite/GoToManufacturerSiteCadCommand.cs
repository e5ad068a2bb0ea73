/*
 * Context-menu command that opens a web page for a single selected object. It requires exactly one
 * selected object whose RefToDb implements IUrlProvider with a non-empty Url. That Url is passed
 * to the URL open service, and every other case returns without doing anything.
 */
using System.Linq;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Module;
using Prisarix.Acad.ObjectService;
namespace Prisarix.Acad.CadContextMenu.Commands.GoToManufacturerSite;

[CadCommand.CadCommand]
public sealed class GoToManufacturerSiteCadCommand : IGoToManufacturerSiteCadCommand
{
    #region Fields

    private readonly ICadOpenService _openService;
    private readonly IUrlOpenService _urlOpenService;

    #endregion

    public GoToManufacturerSiteCadCommand(
        IUrlOpenService urlOpenService,
        ICadOpenService openService)
    {
        Guard.ThrowIf.Argument.IsNull(openService);
        Guard.ThrowIf.Argument.IsNull(urlOpenService);

        _urlOpenService = urlOpenService;
        _openService = openService;
    }

    #region Implementation of ICadCommand

    public string Group => "CONTEXT_MENU_COMMANDS";
    public string Name => "GO_TO_MANUFACTURER_SITE";
    public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;

    public void Invoke()
    {
        var objects = _openService.GetSelectedAcadObjects();
        Guard.ThrowIf.Variable.IsNull(objects);

        // Zero or several selected objects both end here, so only a lone object reaches the URL
        // lookup.
        if (objects.Count != 1)
        {
            return;
        }

        var first = objects.FirstOrDefault();
        // The null-conditional covers both a null element and a null RefToDb; either one fails the
        // type pattern and returns.
        if (first?.RefToDb is not IUrlProvider urlProvider)
        {
            return;
        }

        // A null or empty Url is ignored rather than handed to the open service.
        if (string.IsNullOrEmpty(urlProvider.Url))
        {
            return;
        }

        _urlOpenService.Open(urlProvider.Url);
    }

    #endregion
}
