/*
 * Groups the ports of one floor and sizes the panels they need. AddPorts collects ports,
 * CalcPanels turns their total inlet cords into a panel count against a prototype panel's
 * capacity, and CreatePanels then builds that many panels. CalcPanels must therefore run before
 * CreatePanels, or PanelCount is still zero and no panels are built.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;

namespace Prisarix.SCS
{
    internal sealed class Floor
    {
        internal List<ScsPort> Ports { get; } = new List<ScsPort>();
        public List<ScsSwitchUtpPanel> Panels { get; set; } = new List<ScsSwitchUtpPanel>();

        public int PanelCount { get; set; }

        internal void CalcPanels(ScsSwitchUtpPanel panel)
        {
            double capacity = panel.Db.SlotsCount*panel.PortType.InletCordCount;
            int inletCount = Ports.Sum(x => x.PortType.InletCordCount);
            if (capacity > 0)
            {
                // Rounds up so leftover inlets still get a panel: 30 inlets against a capacity of
                // 24 slots × 1 cord gives 1.25, so 2 panels.
                PanelCount = (int) System.Math.Ceiling(inletCount/capacity);
            }
            else
            {
                PanelCount = 0;
            }
        }

        internal void AddPorts(List<ScsPort> ports)
        {
            Ports.AddRange(ports);
        }

        internal void CreatePanels(IAcadNet net, ScsSwitchUtpPanel prototypePanel)
        {
            for (int i = 0; i < PanelCount; i++)
            {
                // Each new panel copies only the prototype's DbId, then calls Load and takes its
                // title from its own Name.
                var panel = new ScsSwitchUtpPanel(net) {DbId = prototypePanel.DbId};
                panel.Load();
                panel.TitleName = panel.Name;
                Panels.Add(panel);
            }
        }
    }
}
