/*
 * Reads an XML mapping file into an SmPropertiesMap. Load starts from an empty map bound to the
 * DocSchema registered under the serializer's schema name. It then adds one table per Table
 * element and one property per Property element inside it. Every Id, Name, PropId and PropName
 * attribute must exist and be non-empty, otherwise InvalidDataException stops the load. For
 * example, <Table Id="A" Name="B"><Property PropId="[W]" PropName="Width"/></Table> yields table A
 * named B with one property.
 */
using System;
using System.IO;
using System.Xml;
using JetBrains.Annotations;
using Prisarix.Studio.DocCore;

namespace Prisarix.CAE.Report.RoomSpecification.PropertiesMap
{
    public sealed class SmPropertiesMapSerializer
    {
        private readonly string _docSchemaName;

        public SmPropertiesMapSerializer(string docSchemaName)
        {
            Guard.ThrowIf.Argument.IsNull(docSchemaName, nameof(docSchemaName));
            _docSchemaName = docSchemaName;
        }
        
        public SmPropertiesMap Load(XmlDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            var rootElement = document.DocumentElement;
            Guard.ThrowIf.Variable.IsNull(rootElement, nameof(rootElement));
            var result = GetDefaultMap();
            // GetElementsByTagName matches Table elements at any depth below the root, not only
            // direct children.
            foreach (XmlElement tableElement in rootElement.GetElementsByTagName("Table"))
            {
                Guard.ThrowIf.Variable.IsNull(tableElement, nameof(tableElement));
                LoadTable(result, tableElement);
            }
            return result;
        }

        private void LoadTable(SmPropertiesMap map, XmlElement tableElement)
        {
            var tableId = GetNotEmptyAttrValue(tableElement, "Id");
            var tableName = GetNotEmptyAttrValue(tableElement, "Name");
            if (string.IsNullOrEmpty(tableName))
            {
                throw new InvalidDataException("Invalid table name for map");
            }
            // The table is added before its properties are read, so a duplicate table id throws
            // before any of its Property elements are read.
            var table = map.AddTable(tableId, tableName);
            
            foreach (XmlElement propertyElement in tableElement.GetElementsByTagName("Property"))
            {
                Guard.ThrowIf.Variable.IsNull(propertyElement, nameof(propertyElement));
                AddPropertyToTable(table, propertyElement);
            }
        }

        private void AddPropertyToTable(SmTable table, XmlElement propertyElement)
        {
            var propertyId = GetNotEmptyAttrValue(propertyElement, "PropId");
            var propertyName = GetNotEmptyAttrValue(propertyElement, "PropName");
            
            table.AddProperty(propertyId, propertyName);
        }

        private string GetNotEmptyAttrValue(XmlElement element, string attrName)
        {
            var value = GetAttrValue(element, attrName);
            if (string.IsNullOrEmpty(value))
            {
                throw new InvalidDataException("Invalid map format: Attribute value is empty: " + attrName);
            }
            return value;
        }

        /// <summary>
        /// A missing attribute throws here; a present but empty one returns an empty string, and
        /// GetNotEmptyAttrValue then rejects it.
        /// </summary>
        private string GetAttrValue(XmlElement element, string attrName)
        {
            var attribute = element.GetAttributeNode(attrName);
            if (attribute == null)
            {
                throw new InvalidDataException("Invalid map format: Attribute not exists: " + attrName);
            }
            return attribute.Value ?? string.Empty;
        }

        /// <summary>
        /// Public so callers can obtain an empty map; the null guard stops it when no schema is
        /// registered under the name given at construction.
        /// </summary>
        public SmPropertiesMap GetDefaultMap()
        {
            var docSchema = DocSchema.GetSchema(_docSchemaName);
            Guard.ThrowIf.Variable.IsNull(docSchema, nameof(docSchema));
            return new SmPropertiesMap(docSchema);
        }
    }
}
