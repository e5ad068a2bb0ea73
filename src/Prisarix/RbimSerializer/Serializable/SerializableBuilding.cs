/*
 * Holds a building's number, its name and its list of levels, and SerializableModel carries it as
 * the root of the level tree. The constructor rejects null for all three, but it accepts an empty
 * list of levels.
 */
using System.Collections.Generic;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableBuilding
    {
        public SerializableBuilding(string number, string name, List<SerializableLevel> levels)
        {
            Guard.ThrowIf.Argument.IsNull(number, nameof(number));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(levels, nameof(levels));

            Number = number;
            Name = name;
            Levels = levels;
        }

        public string Number { get; }

        public string Name { get; }

        public List<SerializableLevel> Levels { get; }
    }
}
