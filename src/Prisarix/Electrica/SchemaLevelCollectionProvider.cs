/*
 * Adds a list of child levels to the text widget collection; the list is created once and can't be
 * replaced.
 */
using System.Collections.Generic;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    public class SchemaLevelCollectionProvider : SchemaTextWidgetCollectionProvider
    {
        [ItemPropertySerializable]
        public List<SchemaColumnLevel> Levels { get; } = new List<SchemaColumnLevel>();
    }
}
