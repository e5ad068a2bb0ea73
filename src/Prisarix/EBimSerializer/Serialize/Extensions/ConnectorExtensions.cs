/*
 * Maps a Connector to and from SerializableConnector. Each point is converted through ToPoint or
 * ToPosition into a new list, in the same order. Name, properties, transformation and global id
 * are passed through unchanged.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.Geometry.Objects;
using System.Linq;

namespace Prisarix.EBimSerializer.Serialize.Extensions
{
    internal static class ConnectorExtensions
    {
        internal static SerializableConnector ToSerializableConnector (this Connector connector)
        {
            Guard.ThrowIf.Argument.IsNull (connector, nameof (connector));
            return new SerializableConnector (connector.Name, connector.Points.Select (p => p.ToPoint ()).ToList (), connector.ProfileIndices, connector.Properties, connector.Transformation, connector.GlobalId)
            {
                // SerializableConnector takes no category in its constructor, so Category is set
                // here after construction. On the way back, Category goes into the Connector
                // constructor and ProfileIndices is set in the initializer instead.
                Category = connector.Category
            };
        }

        internal static Connector ToConnector (this SerializableConnector serializableConnector)
        {
            Guard.ThrowIf.Argument.IsNull (serializableConnector, nameof (serializableConnector));
            return new Connector (serializableConnector.Name, serializableConnector.Points.Select (p => p.ToPosition ()).ToList (), serializableConnector.Properties, serializableConnector.Transformation, serializableConnector.GlobalId, serializableConnector.Category)
            {
                ProfileIndices = serializableConnector.ProfileIndices
            };
        }
    }
}
