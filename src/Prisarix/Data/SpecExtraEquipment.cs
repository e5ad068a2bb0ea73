/*
 * Keeps, for each specification file path, a map from records to a count of extra equipment,
 * stored as XML in that file. Load always clears the cached map and rereads the file against the
 * given data source, so earlier in-memory changes are replaced by what the file holds.
 * EditExtraEquipment shows an editor, refills the map from the editor and saves it, while
 * SetExtraEquipment replaces the map and writes it at once. Read errors and errors in Save are
 * logged, not thrown; write errors in SetExtraEquipment propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public sealed class SpecExtraEquipment
    {
        /// <summary>
        /// Keyed by the specification file path; each inner map goes from a record to its count.
        /// </summary>
        private readonly Dictionary<string, Dictionary<IDataObject, int>> _extraEquip = new Dictionary<string, Dictionary<IDataObject, int>>();

        public Dictionary<IDataObject, int> GetExtraEquipment(string specName, IDataSource activeSource)
        {
            Load(specName, activeSource);
            // Load always creates the key, so this returns the freshly read map, which is empty
            // when the file is missing or unreadable.
            return _extraEquip.TryGetValue(specName, out Dictionary<IDataObject, int> equipment) ? equipment : null;
        }

        public Dictionary<IDataObject, int> EditExtraEquipment(string specName, IDataSource activeSource)
        {
            Load(specName, activeSource);
            if (!_extraEquip.ContainsKey(specName))
                return null;

            using (SpecExtraEquipmentEditorForm form = new SpecExtraEquipmentEditorForm())
            {
                // The form gets the cached dictionary itself, and the result is copied back into
                // that same instance, so references returned earlier see the new contents.
                form.SetExtraEquip(_extraEquip[specName], activeSource);
                form.ShowDialogOnOwner(CwPlatform.Resolve<IDialogStack>());

                Dictionary<IDataObject, int> extraEquip = form.GetExtraEquip();
                _extraEquip[specName].Clear();
                foreach (KeyValuePair<IDataObject, int> p in extraEquip)
                    _extraEquip[specName].Add(p.Key, p.Value);
            }
            Save(specName);
            return _extraEquip[specName];
        }

        public void SetExtraEquipment(string specName, Dictionary<IDataObject, int> extraEquipment)
        {
            Guard.ThrowIf.Argument.IsNull(specName, nameof(specName));
            Guard.ThrowIf.Argument.IsNull(extraEquipment, nameof(extraEquipment));

            // The caller's dictionary is copied, so later changes to it do not reach the cache.
            _extraEquip[specName] = new Dictionary<IDataObject, int>(extraEquipment);

            CreateFolderOf(specName);

            using (XmlWriter writer = XmlWriter.Create(specName, WriterSettings()))
                Write(writer, _extraEquip[specName]);
        }

        private void Save(string specName)
        {
            if (!_extraEquip.ContainsKey(specName)) return;

            CreateFolderOf(specName);
            try
            {
                using (XmlWriter writer = XmlWriterWrapper.Create(specName, WriterSettings()))
                {
                    // This throw happens inside the try block, so a missing writer is logged like
                    // any other write error.
                    Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
                    Write(writer, _extraEquip[specName]);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex);
            }
        }

        /// <summary>
        /// OmitXmlDeclaration drops the XML declaration even though Write calls WriteStartDocument.
        /// </summary>
        private static XmlWriterSettings WriterSettings()
        {
            return new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = true
            };
        }

        private static void CreateFolderOf(string specName)
        {
            // A bare file name has no folder, so nothing is created and the file goes to the
            // current directory.
            string folder = Path.GetDirectoryName(specName);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Writes one element per entry, e.g. &lt;SpecExtraEquipment&gt;&lt;Equip TableName="T"
        /// DataObjectId="5" Count="2" /&gt;&lt;/SpecExtraEquipment&gt;, taking the table name from
        /// each record's typed source.
        /// </summary>
        private static void Write(XmlWriter writer, Dictionary<IDataObject, int> extraEquipment)
        {
            writer.WriteStartDocument();
            writer.WriteStartElement("SpecExtraEquipment");
            foreach (KeyValuePair<IDataObject, int> p in extraEquipment)
            {
                writer.WriteStartElement("Equip");

                writer.WriteStartAttribute("TableName");
                writer.WriteValue(p.Key.DataTypedSource.Name);
                writer.WriteEndAttribute();

                writer.WriteStartAttribute("DataObjectId");
                writer.WriteValue(p.Key.Id);
                writer.WriteEndAttribute();

                writer.WriteStartAttribute("Count");
                writer.WriteValue(p.Value);
                writer.WriteEndAttribute();

                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
        }

        private void Load(string specName, IDataSource activeSource)
        {
            // The entry always exists after this step, and any cached contents are cleared even
            // when the file cannot be read.
            if (!_extraEquip.ContainsKey(specName))
            {
                Dictionary<IDataObject, int> equipment = new Dictionary<IDataObject, int>();
                _extraEquip.Add(specName, equipment);
            }
            _extraEquip[specName].Clear();

            if (File.Exists(specName))
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(specName))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(reader);

                        XmlElement documentElement = doc.DocumentElement;
                        // A file with any other root element gives an empty map.
                        if (documentElement.Name == "SpecExtraEquipment")
                        {
                            foreach (XmlElement element in documentElement)
                            {
                                if (element.Name == "Equip")
                                {
                                    // A missing attribute throws here; the catch below logs it and
                                    // keeps the entries read so far.
                                    string tableName = element.Attributes["TableName"].Value;
                                    if (!string.IsNullOrEmpty(tableName))
                                    {
                                        // Tables are looked up by name in the active source, and
                                        // unknown names are skipped.
                                        IDataTypedSource dataTypedSource = activeSource.DataTypedSources[tableName];
                                        if (dataTypedSource != null)
                                        {
                                            int id;
                                            // An unparsable Id becomes 0, which is then looked up
                                            // like any other Id.
                                            int.TryParse(element.Attributes["DataObjectId"].Value, out id);
                                            IDataObject dataObject = dataTypedSource.GetDataObject(id);
                                            if (dataObject != null)
                                            {
                                                int count;
                                                int.TryParse(element.Attributes["Count"].Value, out count);
                                                // A count that is zero, negative or unparsable drops
                                                // the entry. The same record appearing twice makes
                                                // Add throw, which ends the read with only the
                                                // earlier entries kept.
                                                if (count > 0)
                                                    _extraEquip[specName].Add(dataObject, count);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The map keeps whatever was read before the failure.
                    ExceptionLogger.Log(ex);
                }
            }
        }
    }
}
