using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize.SerializableObjects;
using Prisarix.RBimExchangerCommon;
using Prisarix.RBimExchangerCommon.Interfaces;
using Prisarix.EBimSerializer.Serialize.Serializers.ModelConverter;

// ReSharper disable once CheckNamespace
namespace Prisarix.EBimSerializer.Serialize.Serializers
{
    /// <summary>
    /// обновление версии модели
    /// </summary>
    public sealed class ModelVersionUpdater : 
        ModelVersionUpdater<SerializableModel>
    {
        /// <inheritdoc />
        public ModelVersionUpdater()
            :base(new List<IModelVersionConverter<SerializableModel>>
            { 
                new ModelConverterFrom0To1()
            }, SerializableModel.SessionModelVersionId)
        {
        }
    }
}
