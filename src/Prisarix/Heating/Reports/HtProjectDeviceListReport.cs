/*
 * Report document that lists heating devices. Saving writes the device records as XML and each
 * device's picture as a PNG in a localized images subfolder beside the XML; loading reads the XML
 * and then the pictures. Image files are named by ProjectName, so two devices with the same
 * ProjectName share one file, and on save the later one overwrites the earlier. The document
 * attribute ties the class to its serializer, creator and view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE;
using Prisarix.CAE.IFaces;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.CAE.Report;
using Prisarix.CAE.Report._Common;
using Prisarix.Data;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.Nets.HtDeviceNodes;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Kit;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Localization;
using Prisarix.Utils;
using Prisarix.Geometry;
using Prisarix.WS.DbObjects;
using Image = System.Windows.Controls.Image;

namespace Prisarix.Heating.Reports
{
    [NotForAutoTest]
    [DocumentAttribute(
        Name = "Список приборов отопления", 
        Text = CaeProjectLocalizationDictionary.Дополнительно, 
        Category = StudioCoreLocalizationDictionary.Отчеты,
        Description = HtAddinLocalizationDictionary.МонтажнаяВедомостьПоПриборамОтопления,
        Icon = Prisarix.Heating.AddIn.Images.docReport,
       IconSmall = Prisarix.Heating.AddIn.Images.docReportSmall,
        FileExt = new [] {"xml" },
		FileName = "Список приборов отопления.xml",
        DefaultFolder = CaeProjectLocalizationDictionary.Документы,
        Serializer = typeof(DocReportSerializer<HtProjectDeviceListReport>),
        Creator = typeof(DocReportCreator<HtProjectDeviceListReport>),
        ViewTypes = new[] { typeof(HtProjectDeviceListReportView) },
        User = false,
        DefaultOrder = 300
)]
    public sealed class HtProjectDeviceListReport : ReportDocument
    {
        // Returns the installation directory combined with Report and DeviceReport.
        public override string GetBaseFolder()
        {
            var tmp = Prisarix.CAE.Project.CaeAddin.Studio.Directories.ProgramInstallation;
            tmp = PathCombiner.Combine(tmp, "Report", "DeviceReport");
            return tmp;
        }

        public override string GetSchemaName()
        {
            return SoundTableSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        public List<HtDeviceRecordBase> Devices { get; set; }
        // Static, so every instance reports the same config name; it stays null until something
        // assigns it.
        public static string ConfigPath { get; set; }
        public const string SoundTableSchemaName = "HtDeviceNodeListPattern";

        // Starts with an empty list so saving or loading images before a load does not hit null.
        public HtProjectDeviceListReport()
        {
            Devices = new List<HtDeviceRecordBase>();
        }

        public override void Save(string fileName)
        {
            SaveDevices(fileName);
        }

        private void SaveDevices(string name)
        {
            XmlSerializer deviceSerializer = new XmlSerializer(typeof(List<HtDeviceRecordBase>));
            // FileMode.Create truncates an existing file before the list is written.
            using (FileStream stream = File.Open(name, FileMode.Create, FileAccess.Write))
            {
                deviceSerializer.Serialize(stream, Devices);
            }

            SaveImages(Path.GetDirectoryName(name));
        }

        // Returns the image paths. If the folder cannot be created, the list is empty. Each path
        // is added before its write is attempted, so a device whose image fails is still listed. A
        // failure on one device, including a null Image caught from the guard, moves on to the
        // next device.
        public List<string> SaveImages(string directory)
        {
            var result = new List<string>();
            var dir = PathCombiner.Combine(directory, HtAddinLocalizationDictionary.Изображения.GetLocalizedString());
            if (!Directory.Exists(dir))
            {
                try
                {
                    Directory.CreateDirectory(dir);
                }
                catch (Exception)
                {
                    return result;
                }
            }

            foreach (var device in Devices)
            {
                var path = PathCombiner.Combine(dir, device.ProjectName + ".png");
                result.Add(path);
                try
                {
                    using var stream = File.Open(path, FileMode.Create, FileAccess.Write);
                    var imageSource = device.Image;
                    Guard.ThrowIf.Variable.IsNull(imageSource, nameof(imageSource));
                    var imageToEncode = new Image()
                    {
                        Source = imageSource
                    };
                    // The image is arranged and rendered at its own size at 96 DPI, so pixels
                    // match the WPF units. The int cast truncates fractions, e.g. a width of 120.7
                    // gives 120 pixels.
                    var boundingSize = new Size(imageSource.Width, imageSource.Height);
                    imageToEncode.Arrange(new Rect(0, 0, boundingSize.Width, boundingSize.Height));
                    var bmp = new RenderTargetBitmap((int)boundingSize.Width, (int)boundingSize.Height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
                    bmp.Render(imageToEncode);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bmp));
                    encoder.Save(stream);
                }
                catch (Exception e)
                {
                }
            }

            return result;
        }

        public override void Load(string fileName)
        {
            LoadDevices(fileName);
        }

        private void LoadDevices(string name)
        {
            XmlSerializer deviceSerializer = new XmlSerializer(typeof(List<HtDeviceRecordBase>));
            // A missing file leaves Devices as it was, which is empty for a new instance.
            if (!File.Exists(name))
            {
                return;
            }

            using (FileStream stream = File.OpenRead(name))
            {
                try
                {
                    // If deserialization fails, the message goes to the console and the exception
                    // on to the caller, which marks the document as corrupted.
                    this.Devices = (List<HtDeviceRecordBase>)deviceSerializer.Deserialize(stream);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    throw;
                }
            }

            // Images are read only after a successful deserialization, since a failure rethrows
            // above.
            LoadImages(Path.GetDirectoryName(name));
        }

        // Devices with no matching PNG, or whose file fails to decode, keep their current Image.
        // OnLoad caching reads the whole file during EndInit, so the file is not held open
        // afterwards.
        private void LoadImages(string directory)
        {
            foreach (var device in Devices)
            {
                var path = PathCombiner.Combine(directory,
                    HtAddinLocalizationDictionary.Изображения.GetLocalizedString(),
                    device.ProjectName + ".png");
                if (File.Exists(path))
                {
                    var uri = new Uri(path);
                    try
                    {
                        BitmapImage bitmapImage = new BitmapImage();
                        bitmapImage.BeginInit();
                        bitmapImage.UriSource = uri;
                        bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                        bitmapImage.EndInit();
                        device.Image = bitmapImage;
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }
    }
}
