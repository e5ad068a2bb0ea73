/*
 * Runs wiring checks over a CheckedProject and turns each problem into a ProjectFault carrying a
 * localized message, an optional template, a row key and text arguments. Each public extension
 * method rejects a null project, reads project.Layout and returns an immutable array, which is
 * empty when nothing is wrong. UnplacedSignals and LoopAddresses both go through Parts, which
 * flattens the cabinet controllers from CabinetController.Of into (cabinet position, part) pairs.
 * NameOf builds the location text shown in the faults. The methods keep no state of their own.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Cabinets;
using Prisarix.ASU.ProjectEditor.Cabinets.Controllers;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;
using AslLoc = Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Checks;

public static class ConnectionFaults
{
    /// <summary>
    /// Сигналы черного ящика, не подключенные к контроллеру.
    /// </summary>
    public static ImmutableArray<ProjectFault> UnconnectedSignals(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        var box = project.Layout.BlackBox;

        // Any outstanding need yields exactly one fault keyed to the black box, however many needs
        // there are.
        if (!box.Needs.IsEmpty)
        {
            // Each need adds its Kind once per connection, so a need with three connections adds
            // its Kind three times to the list given to FillText.Summary. The fault has no
            // template.
            return ImmutableArray.Create(
                ProjectFault.Of(AslLoc._0_НеПодключеныККонтроллеру_1_,
                                null,
                                box.Key,
                                [BlackBoxName.Text, FillText.Summary(box.Needs
                                    .SelectMany(need => need.Connections.Select(_ => need.Kind))
                                    .ToImmutableArray())]));
        }

        return ImmutableArray<ProjectFault>.Empty;
    }

    /// <summary>
    /// Контроллеры комплекса, не поставленные в шкаф.
    /// </summary>
    public static ImmutableArray<ProjectFault> ControllersWithoutCabinet(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // DistinctBy keeps the first controller seen for each DbId, so several controllers on one
        // node give one fault for that node.
        return project.Layout.BlackBox.NodeControllers
            .Select(controller => controller.Node)
            .DistinctBy(node => node.DbId)
            .Select(node => ProjectFault.Of(AslLoc.КонтроллерыКомплекса_0_НеПоставленыВШкаф, null, node.Key(),
                node.InstanceName))
            .ToImmutableArray();
    }

    /// <summary>
    /// Сигналы, не поместившиеся под порты установленных на шкафы контроллеров.
    /// </summary>
    public static ImmutableArray<ProjectFault> UnplacedSignals(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Only parts with at least one fill type holding unplaced signals are reported. Their tags
        // are gathered in InDisplayOrder order and formatted with the layout's masks.
        return Parts(project)
            .Where(entry => entry.Part.Fill.Types.Any(type => !type.Unplaced.IsEmpty))
            .Select(entry => ProjectFault.Of(AslLoc._0_НеХватилоПорта_1_,
                entry.Part.Template, entry.Part.Key,
                NameOf(entry.Cabinet, entry.Part.Title),
                FaultTexts.Tags(entry.Part.Fill.Types.InDisplayOrder()
                    .SelectMany(type => type.Unplaced), project.Layout.Masks)))
            .ToImmutableArray();
    }

    /// <summary>
    /// Порты, переполненные по адресам, и сигналы, которым на порту не хватило адреса.
    /// </summary>
    public static ImmutableArray<ProjectFault> LoopAddresses(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        var faults = ImmutableArray.CreateBuilder<ProjectFault>();

        foreach (var (cabinet, part) in Parts(project))
        {
            // Computed once per part and reused for every port on it.
            var where = NameOf(cabinet, part.Title);

            foreach (var port in part.Fill.Ports)
            {
                // A port is reported only if it is overfull or at least one of its signals lacks
                // an address.
                if (!port.IsOverfull && !port.Signals.Any(placed => placed.LacksAddress))
                {
                    continue;
                }

                var loop = FaultTexts.List([where, port.Label]);
                // Both faults that one port can produce share this row key.
                var id = CabinetRowKeys.OnPort(part.Key, port);

                // An overfull port whose AddressCapacity is null gets no count fault. The property
                // pattern binds the capacity to all only when it is present.
                if (port is { IsOverfull: true, AddressCapacity: { } all })
                {
                    faults.Add(ProjectFault.Of(AslLoc._0_ЗанятоАдресов_1_Из_2_,
                        part.Template, id, loop,
                        FaultTexts.Number(port.AddressesTaken),
                        FaultTexts.Number(all)));
                }

                // This check runs even when the count fault was already added, so an overfull port
                // can produce two faults.
                var skipped = port.Signals.Where(placed => placed.LacksAddress).Select(placed => placed.Signal).ToImmutableArray();

                if (!skipped.IsEmpty)
                {
                    faults.Add(ProjectFault.Of(AslLoc._0_НеХватилоАдреса_1_,
                        part.Template, id, loop,
                        FaultTexts.Tags(skipped, project.Layout.Masks)));
                }
            }
        }

        return faults.ToImmutable();
    }

    /// <summary>
    /// Модули, не подключенные к порту контроллера.
    /// </summary>
    public static ImmutableArray<ProjectFault> DetachedModules(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Module faults carry the module's own template and key. The controller title is the
        // second argument.
        return CabinetController.Of(project.Layout)
            .SelectMany(controller => controller.Modules.Where(module => module.IsDetached)
            .Select(module => ProjectFault.Of(AslLoc._0_НеПодключенКПортуКонтроллера_1_,
                module.Template, module.Key,
                NameOf(controller.CabinetPosition, module.Title), controller.Title)))
            .ToImmutableArray();
    }

    /// <summary>
    /// Части всех контроллеров шкафов вместе с позицией шкафа, на котором они установлены.
    /// </summary>
    private static IEnumerable<(string Cabinet, ControllerPart Part)> Parts(CheckedProject project)
        => CabinetController.Of(project.Layout)
            .SelectMany(controller => controller.Parts.Select(part => (controller.CabinetPosition, part)));

    /// <summary>
    /// Trim drops the joining space when the cabinet is empty or null. For example, "" and "A1"
    /// give " A1", which becomes "A1".
    /// </summary>
    private static string NameOf(string cabinet, string title) => (cabinet + ' ' + title).Trim();
}
