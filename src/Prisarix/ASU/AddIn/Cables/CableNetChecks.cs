/*
 * Runs two library checks over the shared net, then groups trace and vertical-stand nodes by paper
 * id to report sheets that are left out of a floor or whose traces lack a floor contour. Every
 * finding is gathered as a tuple in one list, library check results first, then sheet results per
 * paper, and the list is finally numbered into NetFinding records.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Linq;
using Prisarix.Acad;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Guard;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.CheckService;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Проверки общего графа перед прокладкой кабелей.
/// </summary>
internal static class CableNetChecks
{
    /// <summary>
    /// Находки всех проверок.
    /// </summary>
    /// <param name="net">Общий граф.</param>
    /// <param name="sheets">Листы и этажи.</param>
    /// <param name="project">Сервис проекта кабельного дела.</param>
    /// <param name="emptyCanals">Поиск трасс без канала.</param>
    public static ImmutableArray<NetFinding> Of(IAcadNet net,
        CableSheets sheets,
        Prisarix.Acad.Interop.NativeComponent.IEngProjectService project,
        IEmptyTraceCanalCreatorService emptyCanals)
    {
        Guard.ThrowIf.Argument.IsNull(net);
        Guard.ThrowIf.Argument.IsNull(sheets);
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(emptyCanals);

        var findings = new List<(string Check, string Message, ImmutableArray<GlobalId> Items)>();

        CaeBaseCheck[] checks =
        [
            new WcCheckCanalFilling(net),
            new ScsTraceCanalCheck(net, emptyCanals)
        ];

        foreach (CaeBaseCheck check in checks)
        {
            // DoCheck has to run before ErrorList is read, since the errors are only gathered by
            // the check itself.
            check.DoCheck();

            // Each error becomes its own finding, titled with the check's tree item text and
            // carrying the ids of the objects the error names.
            findings.AddRange(check.ErrorList.Select(error => (
                Check: ((Item)check).Text,
                Message: error.ErrorMsg,
                Items: error.ErrorObject.Select(item => item.AcId).ToImmutableArray())));
        }

        // Трассы — у трассовых узлов графа: трассы и вертикальные стояки.
        foreach (IGrouping<int, IAcadNode> paper in Traces(net).GroupBy(trace => ((IAcadObject)trace).AcId.paperId))
        {
            string? path = ProjectPapers.PathOf(project, paper.Key);
            // Without a known path, the sheet is named by its paper id in invariant culture;
            // otherwise by the file name, so a path ending in Plan.dwg gives Plan.
            string sheet = path is null
                ? paper.Key.ToString(CultureInfo.InvariantCulture)
                : Path.GetFileNameWithoutExtension(path);

            // When the sheet's floor yields a left-out message, every trace of the sheet is
            // reported under that message.
            if (sheets.FloorOf(paper.Key).LeftOut() is { } leftOut)
            {
                findings.Add(Finding(AsuAddinLocalizationDictionary.ТрассыНеНаЭтаже,
                    leftOut, sheet, paper.ToList()));

                // The contour test is skipped for such a sheet, so it gets one finding, not two.
                continue;
            }

            // Only traces whose area has no floor contour are kept; they are reported together as
            // one finding.
            List<IAcadNode> noContour = paper
                .Where(trace => ((IAreaObject)trace).GetContour<IScsFloorContour>() is null)
                .ToList();

            if (noContour.Count > 0)
            {
                // The message is formatted with the sheet name and the number of traces, e.g.
                // sheet Plan with 3 traces.
                findings.Add(Finding(AsuAddinLocalizationDictionary.НетКонтураЭтажа,
                    AsuAddinLocalizationDictionary.Лист_0__Трасс_1__ОткройтеПлан,
                    sheet, noContour));
            }
        }

        // Numbers run from 1 in the order found, so the first library error is number 1.
        return findings
            .Select((finding, index) => new NetFinding(
                new NetFault(index + 1, finding.Check, finding.Message), finding.Items))
            .ToImmutableArray();
    }

    /// <summary>
    /// Трассовые узлы графа: участки трасс и вертикальные стояки.
    /// </summary>
    /// <param name="net">Общий граф.</param>
    private static IEnumerable<IAcadNode> Traces(IAcadNet net) =>
        [.. net.GetNodes<ScsTrace>(), .. net.GetNodes<ScsVerticalStand>()];

    /// <summary>
    /// Находка.
    /// </summary>
    private static (string Check, string Message, ImmutableArray<GlobalId> Items) Finding(
        AsuAddinLocalizationDictionary check,
        AsuAddinLocalizationDictionary message,
        string sheet,
        IReadOnlyCollection<IAcadNode> traces) =>
        (check.GetLocalizedString(),
            string.Format(CultureInfo.CurrentCulture, message.GetLocalizedString(), sheet, traces.Count),
            traces.Select(trace => ((IAcadObject)trace).AcId).ToImmutableArray());
}
