using System;
using System.Collections.Generic;
using System.Linq;
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.Acad.Net;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;

/// <summary>
/// Сообщение диагностики построения иерархии пространственных областей.
/// </summary>
public sealed class AreaHierarchyDiagnosticPayload : OutputPayload
{
    /// <summary>
    /// Создает диагностическое сообщение без ссылок на прототипы контуров.
    /// </summary>
    /// <param name="source"> Источник сообщения. </param>
    /// <param name="message"> Текст сообщения. </param>
    /// <param name="relatedObjectIds"> Идентификаторы связанных объектов Cad. </param>
    public AreaHierarchyDiagnosticPayload
    (
        Type source,
        string message,
        IEnumerable<GlobalId>? relatedObjectIds = null
    )
    {
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(message);

        Source = source;
        Message = message;
        // Null ids are dropped and duplicates removed, so the count shown in the log reflects
        // distinct real objects; a null argument yields an empty list.
        RelatedObjectIds =
        [
            .. (relatedObjectIds ?? [])
                .Where(id => !id.IsNull)
                .Distinct(GlobalIdEqualityComparer.Default)
        ];
    }

    /// <summary>
    /// Источник сообщения.
    /// </summary>
    public Type Source { get; }

    /// <summary>
    /// Текст сообщения.
    /// </summary>
    public override string Message { get; }

    /// <summary>
    /// Идентификаторы связанных объектов Cad.
    /// </summary>
    public IReadOnlyList<GlobalId> RelatedObjectIds { get; }
}
