/*
 * Top-level exchange object: an id and version pair that identifies the format, followed by the
 * building tree, the graphics list and a materials list.
 */
using System.Collections.Generic;
using Prisarix.RBimExchangerCommon.Interfaces;
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableModel : IVersionModel
    {
        /// <summary>
        /// The short constructor stamps these constants, and ModelFormatter reports them as its id
        /// and version.
        /// </summary>
        public static string SessionModelId => "RbimModel";

        public static int SessionModelVersionId => 1;

        public SerializableModel(SerializableBuilding building, List<SerializableGraphic> graphics) : this(
            SessionModelId, SessionModelVersionId, building, graphics)
        {
        }

        /// <summary>
        /// Json.NET builds the model through this constructor and matches parameters to properties
        /// by name. A file carrying a different modelId or versionId therefore keeps its own values
        /// rather than the constants.
        /// </summary>
        [JsonConstructor]
        public SerializableModel(string modelId, int versionId, SerializableBuilding building,
            List<SerializableGraphic> graphics)
        {
            Guard.ThrowIf.Argument.IsNull(modelId, nameof(modelId));
            Guard.ThrowIf.Argument.IsNull(building, nameof(building));
            Guard.ThrowIf.Argument.IsNull(graphics, nameof(graphics));
            ModelId = modelId;
            VersionId = versionId;
            Building = building;
            Graphics = graphics;
        }

        /// <summary>
        /// Unlike Building and Graphics, this is settable, so the id and version can be rewritten
        /// after construction.
        /// </summary>
        public string ModelId { get; set; }

        public int VersionId { get; set; }

        public SerializableBuilding Building { get; }

        public List<SerializableGraphic> Graphics { get; }
        /// <summary>
        /// An explicit null fails deserialization, and an absent Materials property leaves the
        /// empty list.
        /// </summary>
        [JsonProperty(Required = Required.DisallowNull)]
        public List<SerializableMaterial> Materials { get; set; } = new List<SerializableMaterial>();
    }
}
