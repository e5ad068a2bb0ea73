/*
 * Immutable pair of a stamp attribute tag name and its default value.
 */
using System.Diagnostics.CodeAnalysis;

namespace Prisarix.Acad.Frame;

public sealed record StampAttributeDefaultValue([NotNull] string TagName, [NotNull] string Value);
