/*
 * Declares what a host supplies for a shell distribution: highlight info for it given the active
 * panel, its room text colour and room slave ports, and panel variant names with the panels of one
 * variant.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Utils;
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IAppShellResolver
	{
		ConnectHighlightInfo GetHighlightShellInfo(IAcadObject activePanel, ConnectHighlightInfo hlArg, ScsShellDistr shell);
		CwColor RoomTextColor(ScsShellDistr shell);
		List<IAcadObject> RoomSlavePorts(ScsShellDistr shell);
		IEnumerable<string> PanelVariants(IEnumerable<IScsPanel> panelList);
		List<IScsPanel> GetVariantPanels(string variant, IEnumerable<IScsPanel> panels);
	}
}
