/*
 * Writes and reads the version bank XML. The VERSION_BANK root holds one DO_VERSION_BANK element
 * per data name. Each of those holds DO_STRUCT children that carry a VER_ID and FIELD entries with
 * a name and a numeric type. Saving walks container, version container and layout through three
 * overloads, and loading mirrors them with three overloads that rebuild the container. Loading
 * swallows every exception and returns what it built before the failure, so a missing or damaged
 * file yields an empty or partial container.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Platform.Wrapper;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    [ExcludeFromCodeCoverage]
    [Component]
    public sealed class DataFieldXmlSerializer : IDataFieldXmlSerializer
    {
        private const string VersionBankString = "VERSION_BANK";
        private const string DoVersionBankString = "DO_VERSION_BANK";
        private const string DoNameString = "DO_NAME";
        private const string DoStructString = "DO_STRUCT";
        private const string VerIdString = "VER_ID";
        private const string FieldString = "FIELD";
        private const string FieldNameString = "FieldName";
        private const string FieldTypeString = "FieldType";

        public void SaveVersionInfo(string doiFileName, DsContainer dsContainer)
        {
            using var writer = XmlWriterWrapper.Create(doiFileName, null);
            Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));
            writer.WriteStartDocument();
            writer.WriteStartElement(VersionBankString);

            foreach (var vd in dsContainer.VersionData)
            {
                SaveVersionInfo(vd, writer);
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
        }
        private void SaveVersionInfo(DsVersionContainer versionContainer, XmlWriter writer)
        {
            writer.WriteStartElement(DoVersionBankString);
            writer.WriteAttributeString(DoNameString, versionContainer.DataName);

            foreach (var fd in versionContainer.DsFieldsData)
            {
                SaveVersionInfo(fd, writer);
            }

            writer.WriteEndElement();
        }

        private void SaveVersionInfo(DsFields dsFields, XmlWriter writer)
        {
            writer.WriteStartElement(DoStructString);
            writer.WriteAttributeString(VerIdString, dsFields.VersionId.ToString());
            foreach (var fb in dsFields.Fields)
            {
                writer.WriteStartElement(FieldString);
                writer.WriteAttributeString(FieldNameString, fb.Name);
                // The type is stored as its integer enum value, so renumbering DF_Type members
                // would change how existing files are read back.
                writer.WriteAttributeString(FieldTypeString, ((int)fb.Type).ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }



        public DsContainer LoadVersionInfo(string doiFileName)
        {
            var container = new DsContainer();
            try
            {
                var doc = new XmlDocument();
                // With a null XmlResolver, external entities and DTD references are not resolved
                // while the file loads.
                doc.XmlResolver = null;
                doc.Load(doiFileName);
                var root = doc.DocumentElement;
                if (root == null)
                {
                    throw new Exception("Invalid doi file " + doiFileName);
                }
                // GetElementsByTagName searches all descendants, not only direct children, so
                // DO_VERSION_BANK elements at any depth are read.
                var nodes = root.GetElementsByTagName(DoVersionBankString).OfType<XmlElement>();
                foreach (var node in nodes)
                {
                    LoadVersionInfo(container, node);
                }
            }
            catch (Exception)
            {
                // Any failure ends loading silently, including the invalid-root exception above.
                // Entries appended before the failure stay in the returned container.
                return container;
            }
            return container;
        }


        private void LoadVersionInfo(DsContainer dsContainer, XmlElement xmlVersionElement)
        {
            // A missing DO_NAME attribute gives an empty data name, because GetAttribute returns
            // an empty string for absent attributes.
            var versionContainer = new DsVersionContainer(xmlVersionElement.GetAttribute(DoNameString));
            var nodes = xmlVersionElement.GetElementsByTagName(DoStructString).OfType<XmlElement>();
            foreach (var node in nodes)
            {
                LoadVersionInfo(versionContainer, node);
            }

            // If the same DO_NAME appears twice, the container merges the second group into the
            // first instead of adding a new entry.
            dsContainer.AppendVersionInfo(versionContainer);
        }

        private void LoadVersionInfo(DsVersionContainer versionContainer, XmlElement dsFieldsElement)
        {
            // A DO_STRUCT without a parsable VER_ID is skipped entirely.
            if (!int.TryParse(dsFieldsElement.GetAttribute(VerIdString), out var idVer))
            {
                return;
            }

            var fields = new List<DF_INFO>();
            foreach (var fieldElement in dsFieldsElement.GetElementsByTagName(FieldString).OfType<XmlElement>())
            {
                var strName = fieldElement.GetAttribute(FieldNameString);

                // A single FIELD with a non-numeric type drops the whole DO_STRUCT, because the
                // method returns before the layout is appended.
                if (!int.TryParse(fieldElement.GetAttribute(FieldTypeString), out var strType))
                {
                    return;
                }
                // fields.Count is read before Add, so the fourth argument runs 0, 1, 2 and so on
                // in document order.
                fields.Add(new DF_INFO(strName, (DF_Type)strType, null, fields.Count));
            }


            var dsFields = new DsFields(versionContainer.DataName, idVer, fields);
            versionContainer.AppendVersionInfo(dsFields);
        }

    }
}
