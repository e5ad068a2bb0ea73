/*
 * Extension methods on IEngProjectService that read the open project's paper list as two parallel
 * arrays, ids and file paths, matched by index. Each call re-reads the list; with no open project
 * or a failed read they return an empty array or null.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Spatial.Cad.Drawing;

/// <summary>
/// Соответствие листов открытого проекта и путей их файлов.
/// </summary>
public static class ProjectPapers
{
    /// <summary>Идентификаторы листов открытого проекта.</summary>
    public static ImmutableArray<int> Papers(this IEngProjectService project)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        return Listed(project) is { } list
            ? list.Ids.ToImmutableArray()
            : ImmutableArray<int>.Empty;
    }

    /// <summary>Путь файла листа, или <see langword="null"/>, когда листа нет.</summary>
    public static string? PathOf(this IEngProjectService project, int paperId)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        if (Listed(project) is not { } list)
            return null;
        // Ids and paths share positions; the bounds check covers a shorter paths array, e.g. ids
        // [4, 7] with one path gives null for 7.
        int index = Array.IndexOf(list.Ids, paperId);
        return index < 0 || index >= list.Paths.Length ? null : list.Paths[index];
    }

    /// <summary>Лист проекта по имени файла без расширения.</summary>
    public static int? PaperNamed(this IEngProjectService project, string name)
    {
        Guard.ThrowIf.Argument.IsNull(project);
        Guard.ThrowIf.Argument.IsNull(name);
        if (Listed(project) is not { } list)
            return null;
        // Matching is case-insensitive on the file name without folder or extension, so "plan1"
        // matches a path ending in "PLAN1.dwg"; the first match wins.
        int index = Array.FindIndex(list.Paths,
                                    path => string.Equals(
                                        Path.GetFileNameWithoutExtension(path),
                                        name,
                                        StringComparison.OrdinalIgnoreCase));
        // A match beyond the end of the ids array yields null.
        return index < 0 || index >= list.Ids.Length ? null : list.Ids[index];
    }

    // private //-------------------------------------------------------------------------

    private static (string[] Paths, int[] Ids)? Listed(IEngProjectService project)
        => project.IsProjectOpened()
           && project.GetPaperList(out var paths, out var ids) == ErrCode.Success
            ? (paths, ids)
            : null;
}
