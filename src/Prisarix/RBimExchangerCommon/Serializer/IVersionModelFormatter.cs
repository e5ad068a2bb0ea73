/*
 * Converts a versioned model to text and back; deserializing reports a status and uses the given
 * updater to upgrade older data.
 */
using System.Threading;
using Prisarix.RBimExchangerCommon.Interfaces;

namespace Prisarix.RBimExchangerCommon.Serializer
{
    public interface IVersionModelFormatter<TModel> where TModel : class, IVersionModel
    {

        string Serialize(TModel model);

        DeserializeVersionModelResult<TModel> Deserialize(
            string stringRepresentation,
            IModelVersionUpdater<TModel> updater,
            CancellationToken token);
    }
}
