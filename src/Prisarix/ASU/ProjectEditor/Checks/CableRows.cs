using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.Core.ProjectModel.Links;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Cabinets.Links;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Shell.Checks;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// Строки дерева, к которым привязываются замечания кабельного журнала: строки линий на портах контроллеров и
/// строки пролетов - сигналов на портах и связей между устройствами.
/// </summary>
internal sealed class CableRows
{
    /// <summary>
    /// Создает пустой набор строк.
    /// </summary>
    private CableRows()
    {
    }

    /// <summary>
    /// Снимает строки кабельного журнала - линии на портах частей контроллеров, сигналы на этих портах и связи
    /// сети устройств.
    /// </summary>
    /// <param name="project"> Проект. </param>
    public static CableRows Of(CheckedProject project)
    {
        // Rows are gathered once per check call; the result reflects the layout at that moment.
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        CableRows rows = new CableRows();

        // Only ports of controller parts give line rows, so a line not on any controller port has
        // no row and OfLine returns null.
        foreach (CabinetController controller in CabinetController.Of(project.Layout))
        {
            foreach (ControllerPart part in controller.Parts)
            {
                foreach (ControllerPort port in part.Fill.Ports)
                {
                    // TryAdd keeps the first row found: if the same line appears on several ports,
                    // faults point to the first port visited.
                    rows._lines.TryAdd(part.LineOf(port), CabinetRowKeys.OnPort(part.Key, port));

                    foreach (ControllerPortSignal placed in port.Signals)
                    {
                        // A signal on several ports likewise keeps its first placement as the span
                        // row.
                        rows._spans.TryAdd(CableSpanKey.OfSignal(placed.Signal.Key),
                            CabinetRowKeys.OfPlaced(part, port, placed.Signal));
                    }
                }
            }
        }

        DeviceNetwork links = project.Model.DeviceLinks.NetworkOf(project.Layout);

        // Link spans use a separate key kind from signal spans, so the two sources do not collide
        // in the span map.
        foreach (NetworkLink link in links.Links)
        {
            // The link row is located under the device at the head of the link.
            rows._spans.TryAdd(CableSpanKey.OfLink(link.Row), LinkRowKeys.Of(link.Row, links.HeadOf(link).Device));
        }

        return rows;
    }

    /// <summary>
    /// Строка линии.
    /// </summary>
    /// <param name="line"> Линия. </param>
    public TreeRowKey? OfLine(CableLineKey line) => _lines.TryGetValue(line, out TreeRowKey key) ? key : null;

    /// <summary>
    /// Строка пролета.
    /// </summary>
    /// <param name="span"> Пролет. </param>
    public TreeRowKey? OfSpan(CableSpanKey span) => _spans.TryGetValue(span, out TreeRowKey key) ? key : null;

    /// <summary>
    /// Строки линий.
    /// </summary>
    private readonly Dictionary<CableLineKey, TreeRowKey> _lines = new();

    /// <summary>
    /// Строки пролетов.
    /// </summary>
    private readonly Dictionary<CableSpanKey, TreeRowKey> _spans = new();
}
