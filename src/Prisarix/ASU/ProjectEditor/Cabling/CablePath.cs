using System.Collections.Immutable;
using System.Globalization;
using System.Text;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Location;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabling;

/// <summary>
/// Путь кабеля — строка таблицы: листы, которыми идёт кабель, длины трасс на них,
/// длина пути и длина с резервом.
/// </summary>
public sealed record CablePath(
    string Title,
    ImmutableArray<CablePathLeg> Legs,
    string AlongTraces,
    string Reserve,
    string WithReserve)
{
    /// <summary>Миллиметров в одном метре.</summary>
    private const double MillimetresInMetre = 1000d;

    /// <summary>Формат длин и резерва — два знака после запятой.</summary>
    private const string MetresFormat = "F2";

    /// <summary>
    /// Составляет путь кабеля из маршрута его пролёта.
    /// </summary>
    /// <param name="cable">Кабель, путь которого составляется.</param>
    /// <param name="routes">Маршруты пролётов; <c>null</c> — пути нет.</param>
    /// <param name="reservePercent">Процент запаса для резерва.</param>
    /// <param name="plans">Листы проекта; нет имени листа — подставляется его номер.</param>
    public static CablePath? Of(CableOfLine cable, CableRoutes? routes, double reservePercent, IProjectPlans plans)
    {
        Guard.ThrowIf.Argument.IsNull(cable);
        Guard.ThrowIf.Argument.IsNull(plans);

        var span = cable.Span;
        // A missing route or one not yet routed yields no path at all, so the table shows nothing
        // rather than a partial path.
        var route = routes?.Of(span.Key);
        if (route is null || route.State != SpanRouteState.Routed)
        {
            return null;
        }

        var legs = ImmutableArray.CreateBuilder<CablePathLeg>(route.Legs.Length);
        // Starts as null so the first leg always gets a sheet name; a later leg on the same sheet
        // as the one before gets an empty name instead.
        int? paper = null;
        foreach (var leg in route.Legs)
        {
            legs.Add(new CablePathLeg(
                paper == leg.Paper ? string.Empty : SheetName(leg.Paper, plans),
                leg.Through,
                Metres(leg.LengthMm)));
            // Compared only with the previous leg, so a sheet that reappears after another sheet
            // is named again.
            paper = leg.Paper;
        }

        // A fixed manual length suppresses the computed length with reserve; routes is non-null
        // here because a routed route was found in it.
        var length = span.Manual.IsFixed ? null : routes!.LengthOf(span.Key);
        var withReserve = length is { } value
            ? value.WithReserveMetres.ToString(MetresFormat, CultureInfo.CurrentCulture)
            : string.Empty;

        return new CablePath(
            Format(AsuProjectEditorLocalizationDictionary.ПутьКабеля_0_, cable.Number),
            legs.MoveToImmutable(),
            Metres(route.LengthMm),
            Format(AsuProjectEditorLocalizationDictionary.СЗапасом_0_Процентов, reservePercent),
            withReserve);
    }

    /// <summary>Имя листа, или его номер, если имени нет.</summary>
    private static string SheetName(int paper, IProjectPlans plans)
    {
        // A null name falls back to the localized "sheet N" text with the number inserted.
        return plans.PaperName(paper) ?? Format(AsuProjectEditorLocalizationDictionary.Лист_0_, paper);
    }

    /// <summary>Длина в миллиметрах — метрами с двумя знаками.</summary>
    private static string Metres(double millimetres)
    {
        // Example: 12345 mm gives "12.35" in an invariant-like culture; the separator follows the
        // current culture.
        return (millimetres / MillimetresInMetre).ToString(MetresFormat, CultureInfo.CurrentCulture);
    }

    /// <summary>Подставляет значение в локализованный текст.</summary>
    private static string Format(AsuProjectEditorLocalizationDictionary text, object value)
    {
        return string.Format(CultureInfo.CurrentCulture, text.GetLocalizedString(), value);
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // Mirrors the compiler-generated record format, "CablePath { ... }", with a space only
        // when members were printed.
        var builder = new StringBuilder();
        builder.Append(nameof(CablePath));
        builder.Append(" { ");
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }
}
