/*
 * Routes each validation-error payload to the one IValidationErrorNodeBuilder registered for the
 * error's kind. The constructor indexes the injected builders by Kind. It throws when two builders
 * claim the same kind or when any value of ExchangeModelValidationErrorKind has no builder, so a
 * missing or duplicate builder fails at construction rather than at display. BuildCore then casts
 * the context to a publish context and hands the error, the level and the context to the chosen
 * builder. That builder may return null.
 */
using System;
using System.Collections.Generic;
using Evos.Api.Model.Output;
using Evos.Api.Model.Validation;
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Evos.Ui.EvosTreeLog.Interfaces;
using Prisarix.CAE.Evos.Ui.TreeLog.Services;
using Prisarix.CAE.Evos.Ui.TreeLog.ViewModels;
using Prisarix.Utils;

namespace Prisarix.CAE.Evos.Ui.EvosTreeLog.Services.OutputNodeBuilders
{
    /// <summary>
    /// Билдер узла для результата ошибки валидации <see cref="ValidationErrorOutputPayload"/> для вывода в дерево логов.
    /// </summary>
    [Component]
    public sealed class ValidationErrorOutputNodeBuilder : OutputNodeBuilderBase<ValidationErrorOutputPayload>
    {
        /// <summary>
        /// Holds exactly one builder per kind once the constructor finishes.
        /// </summary>
        private readonly IReadOnlyDictionary<ExchangeModelValidationErrorKind, IValidationErrorNodeBuilder> _builders;

        /// <inheritdoc cref="ValidationErrorOutputNodeBuilder"/>.
        public ValidationErrorOutputNodeBuilder(IEnumerable<IValidationErrorNodeBuilder> builders)
        {
            Guard.ThrowIf.Argument.IsNull(builders);

            var buildersMap = new Dictionary<ExchangeModelValidationErrorKind, IValidationErrorNodeBuilder>();

            foreach (var builder in builders)
            {
                // TryAdd returns false on a repeated kind, and that case is turned into an error
                // naming the kind.
                if (!buildersMap.TryAdd(builder.Kind, builder))
                {
                    throw new InvalidOperationException(
                        $"Несколько {nameof(IValidationErrorNodeBuilder)} для вида {builder.Kind}.");
                }
            }

            // Every defined kind must have a builder, so adding a new enum value without its
            // builder makes construction throw.
            foreach (ExchangeModelValidationErrorKind kind in Enum.GetValues<ExchangeModelValidationErrorKind>())
            {
                if (!buildersMap.ContainsKey(kind))
                {
                    throw new InvalidOperationException(
                        $"Не зарегистрирован {nameof(IValidationErrorNodeBuilder)} для вида {kind}.");
                }
            }

            _builders = buildersMap;
        }

        /// <inheritdoc cref="OutputNodeBuilderBase{TOutputPayload}.BuildCore(TOutputPayload,OutputLevel,object)"/>
        protected override TreeLogNode? BuildCore(ValidationErrorOutputPayload payload, OutputLevel level, object? context)
        {
            Guard.ThrowIf.Argument.IsNull(payload);

            // A context that is not an IPublishContext, or a null context, becomes null and is
            // rejected on the next line.
            var publishContext = context as Db.Evos.Interface.IPublishContext;
            Guard.ThrowIf.Variable.IsNull(publishContext);

            // The constructor checks guarantee a builder for every defined kind. A numeric value
            // outside the enum would make the dictionary lookup throw KeyNotFoundException.
            return _builders[payload.Error.Kind].Build(payload.Error, level, publishContext);
        }
    }
}
