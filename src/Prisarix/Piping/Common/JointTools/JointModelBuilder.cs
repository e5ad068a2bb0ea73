/*
 * Builds the whole joint model in a fixed order. It creates and loads a fresh net, lets every
 * pre-builder process the net, and wraps the net in a new JointModel. Each element builder then
 * adds its items, the matchers link those items with existing joints, and the model is sorted
 * last. The order matters: matching needs every item in place, and sorting must happen after all
 * items are added.
 */
using System.Collections.Generic;
using Prisarix.Acad.Net;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс построения модели стыков трубопроводов</para>
    /// </summary>
    [Component]
    public class JointModelBuilder : IJointModelBuilder
    {
        private readonly IAcadNetFactory _acadNetFactory;

        private readonly IJointModelMatchService _matchService;

        /// <summary>
        /// Each element builder handles one kind of element and adds its items to the shared model.
        /// </summary>
        private readonly IReadOnlyCollection<IJointElementModelBuilder> _elementModelBuilders;

        /// <summary>
        /// Pre-builders run on the bare net before any model exists.
        /// </summary>
        private readonly IReadOnlyCollection<IJointModelPreBuilder> _preBuilders;

        /// <summary>
        ///   <para>Новый экземпляр класса <see cref="JointModelBuilder" /></para>
        /// </summary>
        public JointModelBuilder(
            IAcadNetFactory acadNetFactory,
            IJointModelMatchService matchService,
            IReadOnlyCollection<IJointElementModelBuilder> elementModelBuilders,
            IReadOnlyCollection<IJointModelPreBuilder> preBuilders)
        {
            Guard.ThrowIf.Argument.IsNull(matchService, nameof(matchService));
            Guard.ThrowIf.Argument.IsNull(elementModelBuilders, nameof(elementModelBuilders));
            Guard.ThrowIf.Argument.IsNull(acadNetFactory, nameof(acadNetFactory));
            _acadNetFactory = acadNetFactory;
            _matchService = matchService;
            _elementModelBuilders = elementModelBuilders;
            _preBuilders = preBuilders;
        }

        /// <inheritdoc />
        public IJointModel BuildModel()
        {
            var net = _acadNetFactory.NewNet();
            // The net must be loaded before any builder walks it.
            net.Load(false);

            foreach (var preBuilder in _preBuilders)
            {
                // Runs before the model is created, so a pre-builder can only act on the net.
                preBuilder.ProcessNet(net);
            }

            var model = new JointModel(net);
            foreach (var builder in _elementModelBuilders)
            {
                // All builders write into the same model instance.
                builder.ProcessNet(net, model);
            }

            // Matching runs only after every builder has finished, so every joint item exists by
            // then.
            _matchService.MatchJoints(model);
            model.Sort();
            return model;
        }
    }
}
