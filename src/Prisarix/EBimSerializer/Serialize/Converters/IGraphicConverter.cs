/*
 * A typed two-way graphic converter: ConvertTo builds the model graphic from its serializable
 * form, and ConvertFrom builds the serializable form from the model.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects.SerializableGraphics;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimSerializer.Serialize.Converters
{
    public interface IGraphicConverter<T1, T2> : IBaseGraphicConverter where T1 : IEBimGraphic where T2 : ISerializableGraphic
    {
        T1 ConvertTo(T2 source);
        T2 ConvertFrom(T1 source);
    }
}
