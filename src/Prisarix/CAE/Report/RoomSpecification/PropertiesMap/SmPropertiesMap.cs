/*
 * Holds the property-mapping tables keyed by table id, each bound to the matching table of the
 * DocSchema given at construction.
 */
using System.Collections.Generic;
using System.Data;
using JetBrains.Annotations;
using Prisarix.Kit.Doc_Core;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.RoomSpecification.PropertiesMap
{
    public sealed class SmPropertiesMap
    {
        private readonly DocSchema _docSchema;
        private readonly Dictionary<string, SmTable> _tables = new();

        public IReadOnlyDictionary<string, SmTable> Tables => _tables;

        public SmPropertiesMap(DocSchema docSchema)
        {
            Guard.ThrowIf.Argument.IsNull(docSchema, nameof(docSchema));
            _docSchema = docSchema;
        }

        public void Clear()
        {
            _tables.Clear();
        }

        /// <summary>
        /// The schema table is looked up first, and the result is passed on as is; if it is null,
        /// that table's GetProperty returns empty strings. A repeated tableId throws
        /// DuplicateNameException and leaves the map unchanged.
        /// </summary>
        public SmTable AddTable(string tableId, string tableName)
        {
            var docSchemaTable = _docSchema.GetTable(tableId);
            var table = new SmTable(tableId, tableName, docSchemaTable);
            if (_tables.ContainsKey(table.TableId))
            {
                throw new DuplicateNameException("Record " + tableId + " already exist in map");
            }

            _tables.Add(tableId, table);
            return table;
        }
    }
}
