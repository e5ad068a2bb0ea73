/*
 * Reads an XML file whose root children each map an old dynamic data type name (OldName) to a new
 * one (TypeName) and returns them as a dictionary. LoadConversionData loads the document and hands
 * each element to LoadConversionPair. Any exception, including a missing file or a duplicate name,
 * is caught, and the pairs collected up to that point are returned, so the result may be partial
 * or empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    /// <summary>
    /// Сериализатор старых типов динамических данных из XML
    /// </summary>
    [Component]
    [ExcludeFromCodeCoverage]
    public sealed class OldVersionNamesXmlSerializer : IOldVersionNamesXmlSerializer
    {
        /// <inheritdoc />
        public Dictionary<string, string> LoadConversionData(string fileName)
        {
            // Created outside the try so the catch can still return what was gathered.
            var conversionPairs = new Dictionary<string, string>();
            try
            {
                var doc = new XmlDocument();
                doc.Load(fileName);
                var rootNode = doc.DocumentElement;
                if (rootNode == null)
                    throw new Exception($"Invalid convert version names file {fileName}");
                // Only element children are read; comments and text nodes are ignored.
                foreach (var node in rootNode.ChildNodes.OfType<XmlElement>())
                    LoadConversionPair(node, conversionPairs);
            }
            catch (Exception)
            {
                return conversionPairs;
            }
            return conversionPairs;
        }

        /// <summary>
        /// Загрузка данных о конвертации имён типов динамических данных
        /// </summary>
        /// <param name="node">XML узел описывающий пару наименований</param>
        /// <param name="conversionPairs">Кэш конвертации имён типов динамических данных</param>
        private void LoadConversionPair([NotNull]XmlElement node, [NotNull]Dictionary<string, string> conversionPairs)
        {
            var oldName = node.GetAttribute("OldName");  
            var newName = node.GetAttribute("TypeName");  
            // GetAttribute gives an empty string for a missing attribute, so such elements are
            // skipped.
            if(string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName))
                return;
            // A repeated old name throws, which stops reading the remaining elements.
            if(conversionPairs.ContainsKey(oldName))
                throw new Exception($"Old type {oldName} already has been added with new name {conversionPairs[oldName]} and now try load with name {newName}");
            conversionPairs.Add(oldName, newName);
        }
    }
}
