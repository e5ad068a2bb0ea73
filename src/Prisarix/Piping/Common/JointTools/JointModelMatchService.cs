/*
 * Dispatches joint matching to a set of element-specific matchers. MatchJoints lets every matcher
 * process the whole model in collection order. MatchOrCreateJoint stops at the first matcher that
 * accepts the given joint item.
 */
using System.Collections.Generic;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools
{
    /// <summary>
    ///   <para>Класс "склеивает" глобальные блоки в соответствии с добавленными проектировщиком стыками трубопроводов</para>
    /// </summary>
    [Component]
    public class JointModelMatchService : IJointModelMatchService
    {
        private readonly IReadOnlyCollection<IJointElementMatchService> _matchers;

        /// <summary>  <para>Создает <see cref="JointModelMatchService" />.</para>  </summary>
        public JointModelMatchService(IReadOnlyCollection<IJointElementMatchService> matchers)
        {
            Guard.ThrowIf.Argument.IsNull(matchers, nameof(matchers));
            _matchers = matchers;
        }

        /// <inheritdoc />
        public void MatchJoints(IJointModel jointModel)
        {
            Guard.ThrowIf.Argument.IsNull(jointModel, nameof(jointModel));
            // Each matcher handles only the joint items of its own kind, so all of them are run
            // over the same model.
            foreach (var matchService in _matchers)
            {
                matchService.MatchJoints(jointModel);
            }
        }

        /// <inheritdoc />
        public void MatchOrCreateJoint(IPipeJointBaseItem jointItem)
        {
            Guard.ThrowIf.Argument.IsNull(jointItem, nameof(jointItem));
            foreach (var matcher in _matchers)
            {
                // The first matcher that returns true claims the item; if none does, the method
                // returns without doing anything.
                if (matcher.MatchOrCreateJoint(jointItem))
                {
                    return;
                }
            }
        }
    }
}
