/*
 * Serves as the top-level container that is written and read as one unit. It holds lists of
 * graphics, elements, profiles and connectors, an id, and a model id with a version number from
 * IVersionModel. Code that builds a model uses the short constructor, which stamps the fixed
 * SessionModelId and SessionModelVersionId. Json.NET goes through the constructor marked
 * JsonConstructor, so the model id and version stored in the data come back as they were written.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableProfiles;
using Prisarix.RBimExchangerCommon.Interfaces;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize.SerializableObjects
{
    public sealed class SerializableModel : IVersionModel
    {
        /// <summary>
        /// Version 1 is the value stamped on every model built through the short constructor.
        /// </summary>
        public static int SessionModelVersionId => 1;
        public static string SessionModelId => "CwBimModel";
        public int VersionId { get; set; }
        public string ModelId { get; set; }

        public SerializableModel (IEnumerable<ISerializableGraphic> graphicObjects, IEnumerable<SerializableElement> elements, IEnumerable<ISerializableProfile> profileObjects, IEnumerable<SerializableConnector> connectors, string id)
            : this (SessionModelId, SessionModelVersionId, graphicObjects, elements, profileObjects, connectors, id)
        {
        }

        [JsonConstructor]
        public SerializableModel (string modelId, int versionId, IEnumerable<ISerializableGraphic> graphicObjects, IEnumerable<SerializableElement> elements, IEnumerable<ISerializableProfile> profileObjects, IEnumerable<SerializableConnector> connectors, string id)
        {
            // The four collections and the id must not be null. modelId and versionId are taken as
            // given.
            Guard.ThrowIf.Argument.IsNull (graphicObjects, nameof (graphicObjects));
            Guard.ThrowIf.Argument.IsNull (elements, nameof (elements));
            Guard.ThrowIf.Argument.IsNull (profileObjects, nameof (profileObjects));
            Guard.ThrowIf.Argument.IsNull (connectors, nameof (connectors));
            Guard.ThrowIf.Argument.IsNull (id, nameof (id));
            ModelId = modelId;
            VersionId = versionId;
            // Each collection becomes a List through ListConverter, so the properties expose List
            // even though any IEnumerable is accepted.
            GraphicObjects = ListConverter.ConvertFrom (graphicObjects);
            Elements = ListConverter.ConvertFrom (elements);
            ProfileObjects = ListConverter.ConvertFrom (profileObjects);
            Connectors = ListConverter.ConvertFrom (connectors);
            Id = id;
        }

        public List<ISerializableGraphic> GraphicObjects { get; }
        public List<SerializableElement> Elements { get; }
        public List<ISerializableProfile> ProfileObjects { get; }
        public List<SerializableConnector> Connectors { get; }
        public string Id { get; }
    }
}
