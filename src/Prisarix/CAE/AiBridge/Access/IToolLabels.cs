/*
 * Looks up a tool's display title by name; IToolLabels adds its kind.
 */
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.CAE.AiBridge.Access;

public interface IToolLabels : IToolTitles
{
    ToolKind KindOf(string tool);
}

public interface IToolTitles
{
    string Of(string tool);
}
