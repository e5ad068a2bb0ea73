using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// Частичное обновление записи спецификации: редактируются только переданные поля.
/// Fields — пары «поле атрибута»/«значение».
/// </summary>
public sealed record EditRecordArgs(
    string Ref,
    ImmutableArray<CreateRecordField>? Fields);
