/*
 * Arguments naming a table and the fields for a new record.
 */
using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiTools.Contract;

public sealed record CreateRecordArgs(string Table, ImmutableArray<CreateRecordField>? Fields);
