/*
 * Root of a schema: shell name, the frame block drawn first, and the columns drawn in list order,
 * each starting at the previous block's NEXT point.
 */
using System.Collections.Generic;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    [ItemSerializable]
    public sealed class SchemaModel : SchemaTextWidgetCollectionProvider
    {
        [ItemPropertySerializable]
        public string ShellName { get; set; }

        [ItemPropertySerializable]
        public string DocFrameBlockName { get; set; }

        [ItemPropertySerializable]
        public List<SchemaColumn> Columns { get; } = new List<SchemaColumn>();
    }
}
