/*
 * Maps one schema table to a named element type of the export, holding its property mappings and
 * turning each mask into a string for a given object. Properties are keyed by their SM name, so a
 * second property with the same SM name throws DuplicateNameException even when its id differs.
 */
using System.Collections.Generic;
using System.Data;
using JetBrains.Annotations;
using Prisarix.Kit.Doc_Core;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.RoomSpecification.PropertiesMap
{
    public sealed class SmTable
    {
        private readonly DocSchemaTable? _schemaTable;
        public string TableId { get; }
        public string TableName { get; }

        private readonly Dictionary<string, SmPropertyMapInfo> _properties = new();

        public SmTable(string tableId, string tableName, DocSchemaTable? schemaTable)
        {
            Guard.ThrowIf.Argument.IsNull(tableName, nameof(tableName));
            Guard.ThrowIf.Argument.IsNull(tableId, nameof(tableId));
            TableId = tableId;
            TableName = tableName;
            _schemaTable = schemaTable;
        }

        public void AddProperty(string propertyId, string propertySmName)
        {
            var mapInfo = new SmPropertyMapInfo(propertyId, propertySmName);
            if (_properties.ContainsKey(mapInfo.PropertySmName))
            {
                throw new DuplicateNameException("Property " + propertyId + " already exist in map for " + TableId);
            }
            _properties.Add(mapInfo.PropertySmName, mapInfo);
        }

        /// <summary>
        /// Returns an empty string when no schema table is bound. The mask is parsed with [ and ]
        /// as delimiters; literal parts are copied, and each value part is read as a schema field
        /// of obj. Fields the table lacks and null values add nothing, enums go through EnumManager
        /// and other values through Converter.ToString. For a mask parsed into value W, literal " x
        /// " and value H, with W=2 and H=3, the result is "2 x 3".
        /// </summary>
        public string GetProperty(SmPropertyMapInfo mapInfo, object obj)
        {
            Guard.ThrowIf.Argument.IsNull(mapInfo, nameof(mapInfo));
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            if (_schemaTable == null)
            {
                return string.Empty;
            }
            
            var maskParts = MaskPart.ParseMask(mapInfo.PropertyId, "[", "]");
            var result = string.Empty;
            foreach (var maskPart in maskParts)
            {
                if (!maskPart.IsValue)
                {
                    result += maskPart.Part;
                    continue;
                }

                var schemaTableField = _schemaTable.GetTableField(maskPart.Part);
                if (schemaTableField == null)
                {
                    continue;
                }
                var value = schemaTableField.GetValue(obj);
                if (value == null)
                {
                    continue;
                }
                if (value.GetType().IsEnum)
                {
                    result += EnumManager.GetStringValue(value.GetType(), value);
                    continue;
                }

                result += Converter.ToString(value);
            }

            return result;
        }
        
        public IReadOnlyDictionary<string, SmPropertyMapInfo> Properties => _properties;
    }
}
