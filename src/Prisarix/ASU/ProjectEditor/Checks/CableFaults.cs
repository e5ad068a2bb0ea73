using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell.Checks;
using Prisarix.ObjectLib.Spatial;
using Prisarix.ObjectLib.Spatial.Db;

namespace Prisarix.ASU.ProjectEditor.Checks;

/// <summary>
/// Проверки кабельного журнала проекта: кабели, длины и маршруты по трассам.
/// </summary>
public static class CableFaults
{
    /// <summary>
    /// Линии без кабеля.
    /// </summary>
    /// <param name="project"> Проект. </param>
    public static ImmutableArray<ProjectFault> LinesWithoutCable(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        CableRows rows = CableRows.Of(project);

        return project.Model.Cables.Lines(project.Layout)
            .Where(line => line.Cable == null)
            .Select(line => new ProjectFault(
                FaultTexts.Format(AsuProjectEditorLocalizationDictionary._0__1_НеВыбранКабельЛинии, line.Head.Marking,
                    FaultTexts.List(line.Spans.Select(span => span.To.Title).Distinct())),
                null, rows.OfLine(line.Key), null))
            .ToImmutableArray();
    }

    /// <summary>
    /// Кабели без заданной вручную длины, которую нельзя снять с плана:
    ///
    /// - конец кабеля не размещен на плане или маршрут уперся в этот конец;
    /// - маршрут проходит по разным зданиям, и оценки длины нет.
    /// </summary>
    /// <param name="project"> Проект. </param>
    public static ImmutableArray<ProjectFault> CablesWithoutLength(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Ends are checked against placed objects by spatial key; an end whose place is absent
        // from this dictionary is not on the plan.
        ConstantDictionary<SpatialKey, DbSpatialPlace> placed = PlacesByKey.Of(project.Model.Spatial);
        CableRows rows = CableRows.Of(project);

        ImmutableArray<ProjectFault>.Builder faults = ImmutableArray.CreateBuilder<ProjectFault>();

        // Cables whose length is set by hand are skipped entirely, since their length never needs
        // the plan.
        foreach (CableFaults.CountedCable cable in CountedCable.All(project).Where(cable => !cable.Span.Manual.IsSet))
        {
            // An end counts as unlocated when it is missing from the plan, or when an unplaced
            // route got stuck at exactly that end.
            ImmutableArray<string> unlocated = cable.Ends()
                .Where(end => !placed.ContainsKey(end.Place) || cable.Route is { State: SpanRouteState.Unplaced, Stuck: { } stuck } && stuck.Place == end.Place)
                .Select(end => end.Title)
                .ToImmutableArray();

            // Unlocated ends take precedence: a cable reports at most one fault, and the
            // different-buildings check runs only when both ends are located.
            if (!unlocated.IsEmpty)
            {
                faults.Add(cable.Fault(rows, AsuProjectEditorLocalizationDictionary._0_ДлинаВручнуюНеЗаданаАНаПланеНет_1_,
                    FaultTexts.List(unlocated)));
            }
            else if (cable.Route is { State: SpanRouteState.OnDifferentBuildings, EstimatedMm: null })
            {
                faults.Add(cable.Fault(rows,
                    AsuProjectEditorLocalizationDictionary._0_ДлинаВручнуюНеЗаданаАКонцыВРазныхЗданиях));
            }
        }

        return faults.ToImmutable();
    }

    /// <summary>
    /// Кабели, конец которых не пристыкован к трассе, а длина не зафиксирована вручную.
    /// Без маршрутов - пусто.
    /// </summary>
    /// <param name="project"> Проект. </param>
    public static ImmutableArray<ProjectFault> NotJoined(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        // Without built routes there are no route states to inspect, so the check yields nothing
        // rather than reporting every cable.
        if (project.Routes == null)
        {
            return ImmutableArray<ProjectFault>.Empty;
        }

        CableRows rows = CableRows.Of(project);

        // CountedAs also excludes spans whose length is fixed by hand, so a stuck route with a
        // fixed length is not reported.
        return CountedCable.All(project)
            .Where(cable => cable.CountedAs(SpanRouteState.Stuck))
            .Select(cable => cable.Fault(rows, AsuProjectEditorLocalizationDictionary._0_Знак_1_НеПристыкованКТрассе,
                cable.StuckEnd.Title))
            .ToImmutableArray();
    }

    /// <summary>
    /// Кабели, для которых нет пути по трассам, а длина не зафиксирована вручную. Без маршрутов - пусто.
    /// </summary>
    /// <param name="project"> Проект. </param>
    public static ImmutableArray<ProjectFault> CablesWithoutPath(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        if (project.Routes == null)
        {
            return ImmutableArray<ProjectFault>.Empty;
        }

        CableRows rows = CableRows.Of(project);

        // Only spans with no path and no fixed length are reported; their From and To titles name
        // the gap.
        return CountedCable.All(project)
            .Where(cable => cable.CountedAs(SpanRouteState.NoRoute))
            .Select(cable => cable.Fault(rows, AsuProjectEditorLocalizationDictionary._0_От_1_До_2_НетПутиПоТрассам,
                cable.Span.From.Title, cable.Span.To.Title))
            .ToImmutableArray();
    }

    /// <summary>
    /// Замечания, найденные при построении сети трасс.
    /// </summary>
    /// <param name="project"> Проект; без маршрутов - пусто. </param>
    public static ImmutableArray<ProjectFault> NetFindings(this CheckedProject project)
    {
        Guard.ThrowIf.Argument.IsNull(project, nameof(project));

        CableRoutes? routes = project.Routes;

        return routes == null
            ? ImmutableArray<ProjectFault>.Empty
            : routes.NetFaults
                .Select(fault => new ProjectFault(
                    fault.Check + ": " + fault.Message, null!, Outside: fault))
                .ToImmutableArray();
    }

    /// <summary>
    /// Пролет линии кабеля вместе с его маршрутом по трассам.
    /// </summary>
    /// <param name="Line"> Линия. </param>
    /// <param name="Index"> Номер пролета в линии. </param>
    /// <param name="Route"> Маршрут пролета; пусто, если маршруты не строились. </param>
    private sealed record CountedCable(CableLine Line, int Index, SpanRoute? Route)
    {
        /// <summary>
        /// Пролет.
        /// </summary>
        public CableSpan Span => Line.Spans[Index];

        /// <summary>
        /// Конец пролета, в который уперся маршрут.
        /// </summary>
        public CablePoint StuckEnd => Route?.Stuck?.Place == Span.From.Place ? Span.From : Span.To;

        /// <summary>
        /// Все пролеты всех линий проекта.
        /// </summary>
        /// <param name="project"> Проект. </param>
        public static IEnumerable<CountedCable> All(CheckedProject project)
        {
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));

            CableRoutes? routes = project.Routes;

            foreach (CableLine line in project.Model.Cables.Lines(project.Layout))
            {
                // Each span yields its own item carrying its index, so one line with three spans
                // produces three entries numbered through NumberOf.
                for (int index = 0; index < line.Spans.Length; index++)
                {
                    // Routes are looked up per span key; with no routes built, every item has a
                    // null Route.
                    yield return new CountedCable(line, index, routes?.Of(line.Spans[index].Key));
                }
            }
        }

        /// <summary>
        /// Концы пролета.
        /// </summary>
        public IEnumerable<CablePoint> Ends()
        {
            yield return Span.From;
            yield return Span.To;
        }

        /// <summary>
        /// Маршрут в данном состоянии и длина не зафиксирована вручную.
        /// </summary>
        /// <param name="state"> Состояние маршрута. </param>
        public bool CountedAs(SpanRouteState state) => Route?.State == state && !Span.Manual.IsFixed;

        /// <summary>
        /// Замечание по пролету; первым аргументом текста идет номер кабеля.
        /// </summary>
        /// <param name="rows"> Строки кабельного журнала. </param>
        /// <param name="message"> Текст замечания. </param>
        /// <param name="args"> Остальные аргументы текста. </param>
        public ProjectFault Fault(CableRows rows, AsuProjectEditorLocalizationDictionary message, params object[] args)
        {
            Guard.ThrowIf.Argument.IsNull(rows, nameof(rows));
            Guard.ThrowIf.Argument.IsNull(args, nameof(args));

            // The cable number is prepended, so the message's placeholder 0 is the cable and the
            // caller's arguments start at placeholder 1.
            return new ProjectFault(FaultTexts.Format(message, args.Prepend<object>(Line.NumberOf(Index)).ToArray()),
                null, rows.OfSpan(Span.Key), null);
        }
    }
}
