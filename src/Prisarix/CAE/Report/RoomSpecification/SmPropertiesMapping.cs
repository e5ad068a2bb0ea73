/*
 * Supplies the export properties map, which is stored as one XML file in a PropertiesMapping
 * folder under the user data path. IsMap reports whether that file exists. GetPropertiesMap reads
 * it for a given schema name, and falls back to the serializer's default map when the file is
 * absent or cannot be read.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report.RoomSpecification.PropertiesMap;
using static Prisarix.OS;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using System;
using System.IO;
using System.Xml;

namespace Prisarix.CAE.Report.RoomSpecification
{
    [Component]
    public sealed class SmPropertiesMapping : ISmPropertiesMapping
    {
        private readonly IMessageBox _messageBox;
        /// <summary>
        /// Fixed at construction, so every later call reads the same path.
        /// </summary>
        private readonly string _propertiesMapFile;

        public SmPropertiesMapping(IGlobVarsService globVarsService, IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(globVarsService);
            Guard.ThrowIf.Argument.IsNull(messageBox);
            _messageBox = messageBox;

            // The mapping directory is created on construction, so IsMap only has to check whether
            // the file exists.
            var globalMapFileDirectory =
                    PathCombiner.Combine(((IApplicationUserDataPath)globVarsService).UserDataPath, "PropertiesMapping");
            Directory.CreateDirectory(globalMapFileDirectory);
            _propertiesMapFile = PathCombiner.Combine(globalMapFileDirectory, "SmPropertiesMapper.xml");
        }

        /// <inheritdoc />
        public SmPropertiesMap GetPropertiesMap(string docSchemaName)
        {
            return Load(docSchemaName);
        }

		public bool IsMap()
		{
            return File.Exists(_propertiesMapFile);
		}

        private SmPropertiesMap Load(string docSchemaName)
		{
            // Nothing is cached, so each call builds a fresh serializer and reads the file again.
            var serializer = new SmPropertiesMapSerializer(docSchemaName);
            // With no file present, the serializer's default map is used without any message being
            // shown.
            if (!File.Exists(_propertiesMapFile))
                return serializer.GetDefaultMap();
            
			try
			{
				var doc = new XmlDocument();
				doc.Load(_propertiesMapFile);

				return serializer.Load(doc);
			}
			catch (Exception ex)
			{
				// Any read or parse failure is shown to the user with the file path and the
				// exception text, and then the default map is returned instead of throwing.
				_messageBox.Show($"Invalid map format\n{_propertiesMapFile}\n{ex}");
			}

            return  serializer.GetDefaultMap();
		}
	}
}
