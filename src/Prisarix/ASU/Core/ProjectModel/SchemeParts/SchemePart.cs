using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Schemes;

namespace Prisarix.ASU.Core.ProjectModel.SchemeParts;

/// <summary>
/// Часть проекта, которой принадлежит отдельная схема, — вместе с порядком рисунков в ней.
/// </summary>
/// <param name="key">Идентифицирует часть.</param>
/// <param name="title">Как часть названа в проекте.</param>
/// <param name="elements">Рисуемые части системы с указанными в них приборами.</param>
public sealed class SchemePart
{
    /// <summary>
    /// The title must not be null. The key is a value type and needs no check.
    /// </summary>
    public SchemePart(
        SchemePartKey key,
        string title,
        ImmutableArray<PartElement> elements)
    {
        Guard.ThrowIf.Argument.IsNull(title);
        Key = key;
        Title = title;
        Elements = elements;
    }

    public SchemePartKey Key { get; }

    public string Title { get; }

    /// <summary>
    /// Draws searches every element's nodes, so a node listed under several elements is still found
    /// by its DbId.
    /// </summary>
    public ImmutableArray<PartElement> Elements { get; }

    /// <summary>
    /// Рисует ли часть где-либо подсхему указанного прибора.
    /// </summary>
    public bool Draws(int nodeId) =>
        Elements.Any(element => element.Nodes.Any(node => node.DbId == nodeId));
}
