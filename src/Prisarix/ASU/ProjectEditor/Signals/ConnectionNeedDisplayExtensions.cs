using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.ProjectEditor.Signals;

/// <summary>Расположение потребностей и подключенных типов в общем порядке видов.</summary>
public static class ConnectionNeedDisplayExtensions
{
    /// <summary>Заголовок потребности — заголовок ее вида.</summary>
    public static string DisplayTitle(this ConnectionNeed need)
    {
        Guard.ThrowIf.Argument.IsNull(need, nameof(need));
        // The title comes only from the kind, so needs of the same kind show the same title.
        return need.Kind.Title;
    }

    /// <summary>Потребности в общем порядке видов.</summary>
    public static ImmutableArray<ConnectionNeed> InDisplayOrder(this ImmutableArray<ConnectionNeed> needs)
        => FillText.InDisplayOrder(needs, need => need.Kind);

    /// <summary>Подключенные типы в общем порядке видов.</summary>
    public static ImmutableArray<TypeFill> InDisplayOrder(this ImmutableArray<TypeFill> types)
        => FillText.InDisplayOrder(types, type => type.Signals.Kind);

    /// <summary>Краткая сводка видов подключений потребностей.</summary>
    public static string Summary(this ImmutableArray<ConnectionNeed> needs)
        => FillText.Summary(needs.SelectMany(need => need.Connections.Select(_ => need.Kind)).ToImmutableArray());
}
