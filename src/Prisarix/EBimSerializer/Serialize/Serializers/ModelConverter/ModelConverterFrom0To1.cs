/*
 * A model version step whose ToVersion reports 1 and whose Convert sets every connector's Category
 * to an empty string, editing the passed model in place.
 */
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.RBimExchangerCommon.Interfaces;

namespace Prisarix.EBimSerializer.Serialize.Serializers.ModelConverter
{
    public sealed class ModelConverterFrom0To1 : IModelVersionConverter<SerializableModel>
    {
        public int ToVersion()
        {
            return 1;
        }

        public void Convert(SerializableModel model)
        {
            foreach (var connector in model.Connectors)
            {
                connector.Category = string.Empty;
            }
        }
    }
}
