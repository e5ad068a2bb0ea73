/*
 * Holds a check's name, its error count and its message strings.
 */
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract;
public sealed record CheckView(string Name, int Errors, ImmutableArray<string> Messages);
