/*
 * Two-way mapping between any model graphic and its serializable form, expressed through the base
 * interfaces rather than concrete types.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    public interface IGraphicSerializer
    {
        ISerializableGraphic Serialize(IEBimGraphic graphic);
        IEBimGraphic Deserialize(ISerializableGraphic serializableGraphic);
    }
}
