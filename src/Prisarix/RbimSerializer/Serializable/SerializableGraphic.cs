/*
 * Pairs a numeric id with a list of mesh triangles and an optional material id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableGraphic
    {
        public SerializableGraphic(int id, List<SerializableMeshTriangle> mesh)
        {
            // Rejects both a null mesh list and an empty one.
            Guard.ThrowIf.Argument.IsNullOrEmpty(mesh, nameof(mesh));

            Id = id;

            Mesh = mesh;
        }

        public int Id { get; }

        public List<SerializableMeshTriangle> Mesh { get; }
        /// <summary>
        /// This property is not required in JSON, and when it is absent MaterialId stays 0.
        /// </summary>
        [JsonProperty(Required = Required.Default)]
        public int MaterialId { get; set; }
    }
}
