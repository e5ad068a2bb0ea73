/*
 * Re-runs automatic port placement for each panel variant of a distribution cabinet. For every
 * variant name the resolver reports, that variant's switch panels are taken, their current ports
 * are gathered, the panels are emptied, and the ports are passed back to the placement service.
 * The static entry points wrap this and save the cabinet once afterwards.
 */
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.SCS;

public sealed class ScsAutoConnectShellService
{
    private readonly IAppShellResolver _shellResolver;
    private readonly IScsAutoConnectPanelsService _panelsService;

    public static void DefaultAutoConnectShell(ScsShellDistr shell)
    {
        AutoConnectShell(shell, CwPlatform.ResolveNotNull<IScsShellService>(), new ScsAutoConnectPanelsService());
    }

    public static void AutoConnectShell(ScsShellDistr shell, IAppShellResolver shellResolver, IScsAutoConnectPanelsService panelsService)
    {
        var splr = new ScsAutoConnectShellService(shellResolver, panelsService);
        splr.AutoConnectShell(shell);
        shell.Save();
    }

    public ScsAutoConnectShellService(IAppShellResolver shellResolver, IScsAutoConnectPanelsService panelsService)
    {
        _shellResolver = shellResolver;
        _panelsService = panelsService;
    }

    /// <summary>
    /// Автосведение портов в шкафу массовое.
    /// </summary>
    /// <param name="shell"></param>
    public void AutoConnectShell(ScsShellDistr shell)
    {
        var variants = _shellResolver.PanelVariants(shell.PanelList);
        foreach (var var in variants)
            AutoConnectShell(shell, var);
    }

    private void AutoConnectShell(ScsShellDistr shell, string var)
    {
        var panels= _shellResolver.GetVariantPanels(var, shell.PanelList);
        var panelList = panels.OfType<ScsSwitchPanel>().ToList();
        
        // ToList copies the ports into a separate list before RemoveAll empties the panels, so the
        // ports survive the clearing and can be placed again.
        var ports = panelList.SelectMany(panel => panel.PortList).OfType<IScsPort>().ToList();
        panelList.ForEach(panel =>
        {
            panel.RemoveAll();
        });
        
        _panelsService.AutoConnect(panelList, ports);
    }
}
