/*
 * Asks the user for an XML file and exports the visible data types of the loaded database model
 * into it, with each type's name and display text and, on request, its visible fields.
 * PrintDbNames handles the dialog and writes the outer DataBase and DataTable elements.
 * PrintDataFields nests a DataFields block inside the DataTable element that is still open when it
 * is called.
 */
using System.Linq;
using System.Xml;
using Prisarix.CAE.Module;
using Prisarix.CAE.Project;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Wrapper;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Module
{
    /// <inheritdoc />
    [Component]
    public sealed class PrintDbNamesService : IPrintDbNamesService
    {
        private readonly IFileDialogService _fileDialogService;
        
        private const string TextString = "Text";
        private const string NameString = "Name";

        public PrintDbNamesService(IFileDialogService fileDialogService)
        {
            Guard.ThrowIf.Argument.IsNull(fileDialogService, nameof(fileDialogService));

            _fileDialogService = fileDialogService;
        }

        /// <inheritdoc />
        public void PrintDbNames(bool isExpandFields)
        {
            var fileName = _fileDialogService.Show("DbNames", ".xml",
                WireCommonLocalizationDictionary.XmlFilesFilter.GetLocalizedString());

            // An empty or null name is treated as a cancelled dialog, so no file is created or
            // overwritten.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            var xmlWriterSettings = new XmlWriterSettings() {Indent = true};

            using (var writer = XmlWriterWrapper.Create(fileName, xmlWriterSettings))
            {
                Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));

                writer.WriteStartDocument();
                writer.WriteStartElement("DataBase");
                // Data types are gathered across every data assembly, in assembly order; types
                // whose IsVisible is false are left out of the export.
                var dataFields = CaeAddin.DataBase.DataModel.DataAssemblies.SelectMany(dataAssembly =>
                     dataAssembly.DataTypes.Where(dataType => dataType.IsVisible));
                foreach (var dataType in dataFields)
                {
                    writer.WriteStartElement("DataTable");
                    writer.WriteElementString(NameString, dataType.Name);
                    writer.WriteElementString(TextString, dataType.Text);
                    if (isExpandFields)
                    {
                        PrintDataFields(dataType, writer);
                    }
                    writer.WriteEndElement();
                }
                // WriteEndDocument also closes the still-open DataBase root element, which is why
                // no matching WriteEndElement appears for it.
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Must be called while the type's DataTable element is open. It writes one DataField per
        /// visible field, and an empty DataFields element when no field is visible.
        /// </summary>
        private void PrintDataFields(Data.IDataType dataType, XmlWriter writer)
        {
            writer.WriteStartElement("DataFields");
            foreach (var dataField in dataType.DataFields.Where(dataField => dataField.IsVisible))
            {
                writer.WriteStartElement("DataField");
                writer.WriteElementString(NameString, dataField.Name);
                writer.WriteElementString(TextString, dataField.Text);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
    }
}
