using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
/// <summary>
/// Строит узлы в окне Evos-лога для ошибкок валидации
/// </summary>
public interface IValidationErrorNodeBuilder
{
    /// <summary>
    /// Error kind this builder handles, so one builder can be picked per validation error kind.
    /// </summary>
    ExchangeModelValidationErrorKind Kind { get; }
            // OutputLevel level - чтобы отличать error/warning
    TreeLogNode Build(ExchangeModelValidationError error, OutputLevel level, IPublishContext context);
}
