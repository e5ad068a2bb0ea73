/*
 * Builds diagnostic faults from a project snapshot. Each public check walks every connection of
 * every layout node through Signals, picks the offending ones, and turns each into a ProjectFault.
 * The fault carries the node template (if any), the tree row key of the signal's place, and a
 * formatted description. The results then pass through Distinct, so equal faults are reported
 * once. SignalsWithoutName and AnalogSignalsWithoutRange share Lacking, which tests each signal's
 * text from the model's signal texts.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// Правила диагностики сигнальных трактов проекта.
/// </summary>
public static class SignalFaults
{
    /// <summary>
    /// Программный тег встречается у нескольких сигналов проекта.
    /// </summary>
    /// <param name="project">Проект-снимок.</param>
    public static ImmutableArray<ProjectFault> RepeatedTags(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        var masks = project.Layout.Masks;

        // Tags are grouped case-insensitively under the current culture, so "AI01" and "ai01"
        // collide. Skip(1).Any() keeps groups of two or more without counting the whole group.
        return Signals(project)
            .GroupBy(signal => signal.TagBy(masks), StringComparer.CurrentCultureIgnoreCase)
            .Where(same => same.Skip(1).Any())
            .Select(same =>
            {
                // The group always has at least two signals here, which meets OneTemplateOf's need
                // for a first element.
                var template = OneTemplateOf(same.ToImmutableArray());

                // Example: three signals share a tag on two different nodes, so there is no common
                // template. The fault then lists the distinct trimmed device names. If all three
                // sit on one templated node, the fault names the template and the first signal's
                // device position instead.
                return template is null
                    ? ProjectFault.Of(AsuProjectEditorLocalizationDictionary.ПрограммныйТег_0_УНесколькихСигналов_1_,
                        null,
                        PlaceOf(same.First()),
                        same.Key,
                        FaultTexts.List(same.Select(signal => signal.Device.DbName.Trim()).Distinct()))
                    : ProjectFault.Of(AsuProjectEditorLocalizationDictionary._0_УНесколькихПриборов,
                        template,
                        PlaceOf(same.First()),
                        FaultTexts.Format(AsuProjectEditorLocalizationDictionary.КомплексАвтоматизации_0_Позиция_1_, template.DisplayTitle(), same.First().DevicePosition));
            })
            .Distinct()
            .ToImmutableArray();
    }

    /// <summary>
    /// Приборы комплексов автоматизации, у которых не указана позиция.
    /// </summary>
    /// <param name="project">Проект-снимок.</param>
    public static ImmutableArray<ProjectFault> DevicesWithoutPosition(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        var faults = new List<ProjectFault>();

        foreach (var signal in Signals(project))
        {
            // Skips signals that have a position, and signals whose node is null or has no
            // template. Only templated devices are reported.
            if (!signal.LacksPosition || signal.Node?.Template is not { } template)
            {
                continue;
            }

            faults.Add(ProjectFault.Of(AsuProjectEditorLocalizationDictionary._0_НетПозиции,
                template,
                PlaceOf(signal),
                FaultTexts.Format(AsuProjectEditorLocalizationDictionary.КомплексАвтоматизации_0_Прибор_1_НаМесте_2_, template.DisplayTitle(), signal.Device.DbName.Trim(), signal.DevicePosition)));
        }

        return faults.Distinct().ToImmutableArray();
    }

    /// <summary>
    /// Для сигнала не задано его наименование.
    /// </summary>
    /// <param name="project">Проект-снимок.</param>
    public static ImmutableArray<ProjectFault> SignalsWithoutName(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        // Every signal is checked. Only a zero-length name counts as missing, so a whitespace-only
        // name passes.
        return Lacking(project, concerns: _ => true,
            lacks: text => text.Name.Length == 0,
            AsuProjectEditorLocalizationDictionary._0_НетНаименования);
    }

    /// <summary>
    /// Для аналогового сигнала не задан ни один предел.
    /// </summary>
    /// <param name="project">Проект-снимок.</param>
    public static ImmutableArray<ProjectFault> AnalogSignalsWithoutRange(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        // Only analog signals are checked. A fault is raised unless both limits are set, so a
        // range with one limit is still reported.
        return Lacking(project, concerns: signal => signal.IsAnalog,
            lacks: text => !text.Range.HasBothLimits,
            AsuProjectEditorLocalizationDictionary._0_НеЗаданПредел);
    }

    private static ImmutableArray<ProjectFault> Lacking(CheckedProject project, Func<DeviceConnection, bool> concerns, Func<AsuSignalText, bool> lacks, AsuProjectEditorLocalizationDictionary problem)
    {
        var texts = project.Model.SignalTexts;
        var masks = project.Layout.Masks;

        // Because of &&, TextOf is looked up only for signals that pass concerns.
        return Signals(project)
            .Where(signal => concerns(signal) && lacks(texts.TextOf(signal)))
            .Select(signal => signal.Node.Template is { } template
                ? ProjectFault.Of(problem,
                    template,
                    PlaceOf(signal),
                    FaultTexts.Format(AsuProjectEditorLocalizationDictionary.КомплексАвтоматизации_0_Сигнал_1_, template.DisplayTitle(), signal.PositionTagBy(masks)))
                : ProjectFault.Of(problem,
                    null,
                    PlaceOf(signal),
                    FaultTexts.Format(AsuProjectEditorLocalizationDictionary.Сигнал_0_, signal.TagBy(masks))))
            .Distinct()
            .ToImmutableArray();
    }

    /// <summary>
    /// Returns the shared template only when every signal's node IsSame as the first one's. It
    /// reads signals[0], so the array must not be empty.
    /// </summary>
    private static DbAsuNodeTemplate? OneTemplateOf(ImmutableArray<DeviceConnection> signals)
    {
        var node = signals[0].Node;

        return signals.All(signal => signal.Node.IsSame(node)) ? node.Template : null;
    }

    /// <summary>
    /// Builds the key from both node and unit, so the fault points at the signal's own row in the
    /// node tree.
    /// </summary>
    private static TreeRowKey PlaceOf(DeviceConnection signal) => NodeRowKeys.Of(signal.Node, signal.Unit);

    private static IEnumerable<DeviceConnection> Signals(CheckedProject project) =>
        project.Layout.Nodes.SelectMany(node => node.Connections());
}
