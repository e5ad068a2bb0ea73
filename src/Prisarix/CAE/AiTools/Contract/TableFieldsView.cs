/*
 * Lists a table's field views under its name and title, reusing FieldView from the AiBridge
 * contract.
 */
using Prisarix.CAE.AiBridge.Contract;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record TableFieldsView(string Table,
                                         string Title,
                                         ImmutableArray<FieldView> Fields);
}
