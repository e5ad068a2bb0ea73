/*
 * Exports a project device list report to an Excel workbook. HtProjectDeviceListExcelBuilder lays
 * the report out as rows of property records. It also places images and borders that span each
 * device's block of rows. The report's images are first saved into the folder of the document's
 * file. CaeTableGenerator then receives the rows, images and borders and writes a file named after
 * the document's text.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.DocumentReport;
using Prisarix.Extensions;
using Prisarix.Heating.Nets.HtDeviceNodes;
using Prisarix.Heating.Reports;
using Prisarix.Kit.Reflection;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Heating.AddIn.Report.HeatingDeviceNodes
{
    public sealed class HtProjectDeviceListExcelCmd : CreateExcelCommand<HtProjectDeviceListReport>

    {
        public HtProjectDeviceListExcelCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings)
            : base(caeApplication, messageBoxOutput, docReportSettings)
        {
        }

        public override void DoImpl()
        {
            var folder = Path.GetDirectoryName(Document.Path);
            var excelBuilder = new HtProjectDeviceListExcelBuilder(DocumentObject, folder);
            excelBuilder.Build();

            var gen = new CaeTableGenerator(typeof(PropertyRecord), excelBuilder.Records, false);
            
            excelBuilder.Images.ForEach(c => gen.AddImage(c));
            excelBuilder.Borders.ForEach(c => gen.AddBorder(c));

            // When the document has no text, the path is null and the output name is left to
            // GenerateDocument.
            var path = DocumentObject?.Document?.Text != null ? $"{DocumentObject.Document.Text}.xlsx" : null;
            gen.GenerateDocument(path);
        }
    }

    public class HtProjectDeviceListExcelBuilder
    {
        private readonly HtProjectDeviceListReport _documentObject;
        private readonly string _path;

        public HtProjectDeviceListExcelBuilder(HtProjectDeviceListReport documentObject, string path)
        {
            _documentObject = documentObject;
            _path = path;
            Records = new();
            Images = new System.Collections.Generic.List<ImageInsertConfig>();
            Borders = new System.Collections.Generic.List<BorderConfig>();
        }

        public System.Collections.Generic.List<PropertyRecord> Records { get; }

        public System.Collections.Generic.ICollection<ImageInsertConfig> Images { get; }

        public System.Collections.Generic.ICollection<BorderConfig> Borders { get; }

        /// <summary>
        /// Each device takes a block of rows. The block has at least as many rows as the device has
        /// properties, and enough rows for its image at 40 height units per row; blank records fill
        /// any extra rows.
        /// </summary>
        public void Build()
        {
            var imagePaths = _documentObject.SaveImages(_path);

            // The first block starts at row 2, or at row 3 when a label row is added above the
            // devices.
            int imageStartRow = 2;
            if (string.IsNullOrEmpty(_documentObject.DocumentLabel) == false)
            {
                Records.Add(new(null, _documentObject.DocumentLabel));
                imageStartRow++;
            }

            for (int i = 0; i < _documentObject.Devices.Count; i++)
            {
                var deviceRecord = _documentObject.Devices[i];
                var properties = deviceRecord.GetValues();
                Records.AddRange(properties);
                var image = deviceRecord.Image;
                // Example: an image 130 high needs ceil(3.25) = 4 rows. With 3 properties the
                // block is 4 rows and one blank record pads it; with 6 properties the block is 6
                // rows and needs no padding.
                int imageCount = Math.Max((int)Math.Ceiling(image.Height / 40d), properties.Count);
                for (int j = 0; j < imageCount - properties.Count; j++)
                {
                    Records.Add(new(null, null));
                }

                // The block ends at start + count - 1, and the next one starts one row later, at
                // start + count, so consecutive blocks never overlap.
                int imageFinRow = imageStartRow + imageCount - 1;
                // The image spans column 3 from the block's first row to its last and is sized to
                // a third of its width and height, minus one. imagePaths is indexed in step with
                // Devices.
                Images.Add(new(imagePaths[i], 3, imageStartRow, 3, imageFinRow, image.Width / 3d - 1,
                    image.Height / 3d - 1));
                // The border covers columns 1 to 3 over the same rows as the image.
                Borders.Add(new(1, imageStartRow, 3, imageFinRow));
                imageStartRow = imageFinRow + 1;
            }
        }
    }
}
