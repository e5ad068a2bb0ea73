/*
 * Pairs a numeric material id with a required colour, forming the entries of
 * SerializableModel.Materials.
 */
using Newtonsoft.Json;

namespace Prisarix.RbimSerializer.Serializable
{
    public sealed class SerializableMaterial
    {
        public SerializableMaterial(int materialId, SerializableColorData colorData)
        {
            Guard.ThrowIf.Argument.IsNull(colorData, nameof(colorData));
            
            ColorData = colorData;
            MaterialId = materialId;
        }

        public int MaterialId { get; }


        public SerializableColorData ColorData { get; }
    }
}
