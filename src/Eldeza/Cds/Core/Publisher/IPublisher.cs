using Evos.Api.Model.Output;
using Eldeza.Api.Model.Publish;

namespace Eldeza.Cds.Core.Publisher
{
    /// <summary>
    ///     Перед использвоанием проверьте подключение к серверу с помощью <see cref="IApi.IsOnline" />
    /// </summary>
    public interface IPublisher
    {
        /// <summary>
        /// Result output carries the outcome of publishing the given model.
        /// </summary>
        IResultOutput Publish(IPublishModel publishModel);
    }
}
