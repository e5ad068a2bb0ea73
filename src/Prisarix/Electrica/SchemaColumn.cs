/*
 * Abstract column of a schema, naming the template block drawn for it.
 */
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    public abstract class SchemaColumn : SchemaLevelCollectionProvider
    {
        [ItemPropertySerializable]
        public string BlockName { get; set; }
    }
}
