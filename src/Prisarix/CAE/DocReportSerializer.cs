/*
 * Creates, saves and loads ReportDocument instances for the document framework. The document
 * itself is written to the given file. Its ConfigItem is written as a one-row table to a ".cfg"
 * file with the same name in the same folder; for example, "Sketch register.xml" pairs with
 * "Sketch register.cfg". The generic subclasses bind the document type at compile time so it can
 * be named in attributes.
 */
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using System.Linq;
using System;
using Prisarix.Studio.Tree;
using IO=System.IO;

namespace Prisarix.CAE
{
    public class DocReportCreator : IObjectCreator
    {
        private readonly Type _type;

        public DocReportCreator(Type type)
        {
            this._type = type;
        }

        public object Create()
        {
            // The type must have a public parameterless constructor. A type that is not a
            // ReportDocument yields null.
            return Activator.CreateInstance(this._type) as ReportDocument;
        }
    }

    public sealed class DocReportCreator<T> : DocReportCreator where T : class
    {
        public DocReportCreator() : base(typeof (T))
        {
        }
    }
    public class DocReportSerializer : IObjectSerializer
    {
        private readonly Type _type;

        public DocReportSerializer(Type type)
        {
            this._type = type;
        }

        public void Serialize(string fileName, object item)
        {
            var reportDocument = item as ReportDocument;
            reportDocument.Save(fileName);

            SaveConfig(fileName, reportDocument);
        }

        public object Deserialize(string fileName)
        {
            var docReportCreator = new DocReportCreator(this._type);
            var reportDocument = docReportCreator.Create() as ReportDocument;
            // Load runs before LoadConfig, so the config read from disk replaces any ConfigItem
            // that Load set.
            reportDocument.Load(fileName);

            LoadConfig(fileName, reportDocument);

            return reportDocument;
        }

        private static void SaveConfig(string fileName, ReportDocument reportDocument)
        {
            var configs = new System.Collections.Generic.List<Config> { reportDocument.ConfigItem };
            
            string directoryName = IO.Path.GetDirectoryName(fileName);
            Guard.ThrowIf.Variable.IsNull(directoryName, "configFile");

            string fileNameWithoutExtension = IO.Path.GetFileNameWithoutExtension(fileName);
            Guard.ThrowIf.Variable.IsNull(fileNameWithoutExtension, "fileNameWithoutExtension");

            // The extension is dropped and ".cfg" appended.
            directoryName = OS.PathCombiner.Combine(directoryName, fileNameWithoutExtension);

            directoryName += ".cfg";

            TableFile.Save(reportDocument.ConfigItem.GetType(),configs, directoryName);
        }

        private static void LoadConfig(string fileName, ReportDocument reportDocument)
        {
            var directoryName = IO.Path.GetDirectoryName(fileName);
            var fileNameWithoutExtension = IO.Path.GetFileNameWithoutExtension(fileName);
            directoryName = OS.PathCombiner.Combine(directoryName, fileNameWithoutExtension);
            directoryName += ".cfg";

            if (IO.File.Exists(directoryName))
            {
                try
                {
                    // Only the first row of the table is used. If the table is empty, the document
                    // keeps its current ConfigItem.
                    var config = TableFile.Open(reportDocument.ConfigItem.GetType(), directoryName).Cast<Config>().FirstOrDefault();

                    if (config != null)
                    {
                        reportDocument.ConfigItem = config;
                    }
                }
                catch
                {
                    // Invalid config file, skip it
                }
            }
        }
    }
    public class DocReportSerializer<T> : DocReportSerializer where T :class
    {
        public DocReportSerializer() : base(typeof(T))
        {
        }
    }
}
