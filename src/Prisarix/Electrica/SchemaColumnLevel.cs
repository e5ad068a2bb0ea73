/*
 * Describes one nested block of a schema: BlockName is drawn at the parent block's widget called
 * WidgetName. OldBlockNames gives fallback block names and is empty here. LevelName can only be
 * set through the constructor.
 */
using System.Collections.Generic;
using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    [ItemSerializable]
    public class SchemaColumnLevel : SchemaLevelCollectionProvider, IOldSchemaColumnLevelName
    {
        public SchemaColumnLevel(string levelName)
        {
            LevelName = levelName;
            Initialize();
        }

        private void Initialize()
        {
        }

        [ItemPropertySerializable]
        public string WidgetName { get; set; }

        [ItemPropertySerializable]
        public string BlockName { get; set; }

        [ItemPropertySerializable]
        public string LevelName { get; }

        /// <summary>
        /// Returns a new empty list on each read; subclasses override it to supply fallback names
        /// that SchemaDwgMaker.MakeBlock tries in order.
        /// </summary>
        public virtual List<string> OldBlockNames => new List<string>();
    }
}
