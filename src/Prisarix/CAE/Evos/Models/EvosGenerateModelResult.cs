/*
 * Outcome of generating an exchange model. Both factories carry the publish context, but only
 * Succeeded attaches the model, so Model is null after Failed.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Models;

public sealed class EvosGenerateModelResult
{
    #region Properties

    public bool Success { get; private init; }

    public IReadOnlyExchangeModel Model { get; private init; }

    public IPublishContext PublishContext { get; private init; }

    #endregion // Properties

    #region Methods

    public static EvosGenerateModelResult Succeeded(IPublishContext publishContext, IReadOnlyExchangeModel model)
    {
        return new EvosGenerateModelResult() { Success = true, PublishContext = publishContext, Model = model };
    }

    public static EvosGenerateModelResult Failed(IPublishContext publishContext)
    {
        // Model stays null here, so check Success before reading it.
        return new EvosGenerateModelResult() { Success = false, PublishContext = publishContext };
    }

    #endregion // Methods
}
