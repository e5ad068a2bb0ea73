using System.Collections.Immutable;
using System.Linq;

using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ObjectLib.ASU.Db.Wiring.Ports;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
///     Как необходимость подключения выводится в списке и какой текст складывают из них.
/// </summary>
public static class ConnectionNeedDisplayExtensions
{
    /// <summary>
    ///     Как необходимость выводится в списке: её название.
    /// </summary>
    public static string DisplayTitle(this ConnectionNeed need)
    {
        // A null need is rejected before its kind is read.
        Guard.ThrowIf.Argument.IsNull(need);

        // The list shows only the kind title, so two needs of the same kind look alike here.
        return need.Kind.Title;
    }

    /// <summary>
    ///     Какие необходимости выводятся, в том порядке, в котором они идут в списке.
    /// </summary>
    public static ImmutableArray<ConnectionNeed> InDisplayOrder(this ImmutableArray<ConnectionNeed> needs) =>
        FillText.InDisplayOrder(needs, need => need.Kind);

    /// <summary>
    ///     Заполнение по типам в том порядке, в котором оно выводится.
    /// </summary>
    public static ImmutableArray<TypeFill> InDisplayOrder(this ImmutableArray<TypeFill> types) =>
        FillText.InDisplayOrder(types, type => type.Signals.Kind);

    /// <summary>
    ///     Текст, сложенный из видов всех подключений.
    /// </summary>
    public static string Summary(this ImmutableArray<ConnectionNeed> needs) =>
        FillText.Summary(needs
                                    .SelectMany(need => need.Connections.Select(_ => need.Kind))
                                    .ToImmutableArray());
}
