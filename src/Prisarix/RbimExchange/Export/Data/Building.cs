/*
 * Immutable export record of one building: its number, name and ordered levels. The constructor
 * refuses a null number or name and a null or empty level list, which it keeps as given.
 */
using System.Collections.Generic;
using Prisarix.Guard;
using Prisarix.RbimExchange.Export.Data;

namespace Prisarix.RbimExchange.Export.Data
{
    public sealed class Building
    {
        public string Number { get; }
        public string Name { get; }
        public IReadOnlyList<Level> Levels { get; }

        public Building(string number, string name, IReadOnlyList<Level> levels)
        {
            ThrowIf.Argument.IsNull(number, nameof(number));
            ThrowIf.Argument.IsNull(name, nameof(name));
            ThrowIf.Argument.IsNullOrEmpty(levels, nameof(levels));

            Number = number;
            Name = name;
            Levels = levels;
        }
    }
}
