using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.Db;

namespace Prisarix.SCS;

public sealed class ScsAutoConnectPanelsService: IScsAutoConnectPanelsService
{
    public void AutoConnect(List<ScsSwitchPanel> panels, IEnumerable<IScsPort> ports)
    {
        // An empty list returns before sorting, so no port is touched or saved; panels.Last()
        // below relies on at least one panel.
        if (!panels.Any())
            return;
        
        var sorter = new ScsPortSorter();
        var sortedPorts = sorter.SortPorts(ports);
        // Ports keep their sorted order through placement, so earlier ports in the sort get the
        // lower slot indices.
        var freePorts = AddPortsToPanels(sortedPorts, panels);
        // Every port that found no compatible slot in any panel lands on the last panel with index
        // -1 and is not saved here.
        AddRedundantPorts(freePorts, panels.Last());
        
        panels.ForEach(panel =>
        {
            // Panel ports are rebuilt once per panel after all additions, because the loop above
            // used AddPortWithoutRebuild.
            panel?.FillPanelPorts();
        });
    }
    
    /// <summary>
    /// Распределяет порты панелей по группам портов. Если предназначенные для портов место не нашлось, 
    /// помещает эти порты в список свободных - резервных.
    /// </summary>
    /// <param name="ports"></param>
    /// <param name="panels"></param>
    /// <returns>Список свободных портов.</returns>
    private IEnumerable<IScsPort> AddPortsToPanels(IEnumerable<IScsPort> ports, IList<ScsSwitchPanel> panels)
    {
        List<IScsPort> freePorts = new List<IScsPort>(ports);
        foreach (var panel in panels)
        {
            // A panel with no slots cannot take ports, so it is skipped and its ports stay free
            // for later panels.
            if (panel.PanelPorts.Count == 0)
                continue;

            // Used slots are tracked per panel and only for this run; slots are not checked
            // against ports already on the panel.
            HashSet<int> usedSlotIndices = new HashSet<int>();
            List<IScsPort> добавленные = new List<IScsPort>();

            foreach (var port in freePorts)
            {
                // Если тип порта не указан — трактуем как 1 слот
                var portConsumedSlots = (port as ScsPort)?.PortType?.InletCordCount ?? 1;
                var panelConsumedSlots = panel.PortType?.InletCordCount ?? 1;
                // A port wider than the panel slot takes two adjacent slots; the ratio is not
                // used, so a port three times wider still takes two.
                int slotsNeeded = portConsumedSlots > panelConsumedSlots ? 2 : 1;

                int freeSlotIndex = FindFreeCompatibleSlot(panel, port, slotsNeeded, usedSlotIndices);
                if (freeSlotIndex != -1)
                {
                    usedSlotIndices.Add(freeSlotIndex);
                    if (slotsNeeded == 2)
                        usedSlotIndices.Add(freeSlotIndex + 1);

                    port.PanelPortIndex = freeSlotIndex;
                    panel.AddPortWithoutRebuild(port);
                    // Placed ports are saved one by one; redundant ports are not saved by this
                    // service.
                    port.SaveMe();
                    добавленные.Add(port);
                }
            }

            // Placed ports are removed after the loop because removing from freePorts while
            // iterating it would throw.
            foreach (var port in добавленные)
                freePorts.Remove(port);
        }

        return freePorts;
    }

    /// <summary>
    /// Ищет первый свободный слот в панели, совместимый с портом (проверка через CanAcceptPortAtSlot).
    /// </summary>
    /// <param name="panel">Панель для поиска.</param>
    /// <param name="port">Порт, который нужно разместить.</param>
    /// <param name="slotsNeeded">Количество слотов, необходимых для размещения (1 или 2).</param>
    /// <param name="usedSlots">Уже занятые слоты в этой панели.</param>
    /// <returns>Индекс первого свободного совместимого слота, или -1 если не найден.</returns>
    private int FindFreeCompatibleSlot(ScsSwitchPanel panel, IScsPort port, int slotsNeeded, ISet<int> usedSlots)
    {
        // Returns the lowest index, so a two-slot port takes the first free pair whose left slot
        // passes CanAcceptPortAtSlot; the right slot is only checked for being inside the panel
        // and unused.
        for (int i = 0; i < panel.PanelPorts.Count; i++)
        {
            var panelPort = panel.PanelPorts[i];

            // Слот должен быть "use port" и не занят
            if (!panelPort.IsUsePort || usedSlots.Contains(i))
                continue;

            // Для размещения в двух слотах нужен соседний свободный слот
            if (slotsNeeded == 2 && (i + 1 >= panel.PanelPorts.Count || usedSlots.Contains(i + 1)))
                continue;

            // Проверяем совместимость порта со слотом
            if (panel.CanAcceptPortAtSlot(port, i))
                return i;
        }

        return -1;
    }

    /// <summary>
    /// Добавляет резервные порты в панель.
    /// </summary>
    /// <param name="ports"></param>
    /// <param name="panel"></param>
    private void AddRedundantPorts(IEnumerable<IScsPort> ports, ScsSwitchPanel panel)
    {
        foreach (var port in ports)
        {
            // Index -1 marks a port with no slot.
            port.PanelPortIndex = -1;
            panel.AddPortWithoutRebuild(port);
        }
    }
}
