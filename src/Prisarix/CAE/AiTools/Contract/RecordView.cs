/*
 * Describes one record by its Ref, designation, naming and manufacturer strings, plus its field
 * views; FieldView comes from the AiBridge contract namespace.
 */
using Prisarix.CAE.AiBridge.Contract;
using System.Collections.Immutable;

namespace Prisarix.CAE.AiTools.Contract
{
    public sealed record RecordView(string Ref,
                                    string Designation,
                                    string Naming,
                                    string Manufacturer,
                                    ImmutableArray<FieldView> Fields);
}
