/*
 * Arguments naming an existing record's reference and the fields to change.
 */
using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiTools.Contract;

public sealed record EditRecordArgs(string Ref, ImmutableArray<CreateRecordField>? Fields);
