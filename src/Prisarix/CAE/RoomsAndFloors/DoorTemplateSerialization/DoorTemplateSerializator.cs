/*
 * Stores door templates in DoorTemplates.xml under the local user settings directory. Serialize
 * converts the domain templates to their serializable form and writes them as one XML list.
 * Deserialize first calls MoveLocalSettings for the file, then reads the list and converts it
 * back. A missing file or any exception while reading gives an empty list instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using static Prisarix.OS;
using Prisarix.Studio.Core;
using Prisarix.Utils;
using static Prisarix.Guard.ThrowIf;

namespace Prisarix.CAE.RoomsAndFloors.DoorTemplateSerialization
{
    [Component]
    public sealed class DoorTemplateSerializator : IDoorTemplateSerializator
    {
        private readonly IDirectories _directories;

        private const string FileName = "DoorTemplates.xml"; 

        public DoorTemplateSerializator(IDirectories directories)
        {
            Argument.IsNull(directories, nameof(directories));
            _directories = directories;
        }

        [ExcludeFromCodeCoverage]
        public void Serialize(List<RoomsAndFloors.DoorTemplate> templates)
        {
            var serializer = new XmlSerializer(typeof(List<DoorTemplate>));

            // A StreamWriter opened on a path creates the file or overwrites what was there, so
            // each call replaces the whole stored list.
            using (var writer = new StreamWriter(Path))
            {
                serializer.Serialize(writer, ConvertTo(templates));
            }
        }

        [ExcludeFromCodeCoverage]
        public List<RoomsAndFloors.DoorTemplate> Deserialize()
        {
            var filePath = Path;

            // MoveLocalSettings runs before the existence check, but the path itself was already
            // computed on the line above.
            _directories.MoveLocalSettings(FileName);

            if (!File.Exists(filePath))
                return new List<RoomsAndFloors.DoorTemplate>();

            List<DoorTemplate> doorTemplatesForSerialize;
            var serializer = new XmlSerializer(typeof(List<DoorTemplate>));

            try
            {
                using (var reader = new StreamReader(filePath))
                    doorTemplatesForSerialize = serializer.Deserialize(reader) as List<DoorTemplate>;
            }
            catch (Exception)
            {
                // A failed read is treated like an absent file: null here becomes an empty list in
                // ConvertTo.
                doorTemplatesForSerialize = null;
            }
            
            return ConvertTo(doorTemplatesForSerialize);
        }

        public List<RoomsAndFloors.DoorTemplate> ConvertTo(List<DoorTemplate> doorTemplatesForSerialize)
        {
            var result = new List<RoomsAndFloors.DoorTemplate>();
            
            if (doorTemplatesForSerialize == null)
                return result;
            
            foreach (var template in doorTemplatesForSerialize)
                result.Add(template.ConvertTo());

            return result;
        }

        public List<DoorTemplate> ConvertTo(List<RoomsAndFloors.DoorTemplate> templates)
        {
            // Select throws ArgumentNullException for a null list, so templates must not be null.
            return templates.Select(doorTemplate => new DoorTemplate(doorTemplate)).ToList();
        }

        private string Path => PathCombiner.Combine(_directories.LocalUserSettings, FileName);
    }
}
