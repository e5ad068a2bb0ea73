using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Db.Space;

/// <summary>
/// Методы расширения <see cref="IDbSpace"/>.
/// </summary>
public static class DbSpaceExtension
{

    /// <summary>
    /// Рекурсивное получение элементов <paramref name="space"/> и вложенных в него <see cref="IDbSpace"/>.
    /// </summary>
    /// <param name="space">Пространство.</param>
    /// <exception cref="ArgumentNullException">Если <paramref name="space"/> равен <see langword="null"/>.</exception>
    public static IReadOnlyList<IDbSpaceItem> GetItemsRecursive(this IDbSpace space)
    {
        Guard.ThrowIf.Argument.IsNull(space, nameof(space));

        // Reference equality is used so that cycle detection depends on instance identity, not on
        // any Equals override.
        return GetItemsRecursive(space, new HashSet<IDbSpace>(ReferenceEqualityComparer.Instance));
    }

    private static IReadOnlyList<IDbSpaceItem> GetItemsRecursive(IDbSpace space, ISet<IDbSpace> visited)
    {
        // A set already visited contributes nothing, which stops cycles and duplicate traversal of
        // shared nested sets.
        if (!visited.Add(space))
        {
            return Array.Empty<IDbSpaceItem>();
        }

        var result = new List<IDbSpaceItem>();
        // A nested set's own entry is kept alongside its expanded members.
        result.AddRange(space.Items);

        foreach (var item in space.Items)
        {
            var subSpace = item.AsSpace();
            if (subSpace is null)
            {
                continue;
            }
            result.AddRange(GetItemsRecursive(subSpace, visited));
        }
        return result;
    }

}
