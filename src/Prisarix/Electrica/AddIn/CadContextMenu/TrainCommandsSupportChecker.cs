/*
 * Decides whether Show Train applies: exactly one selected object that is an ITrainSupport and for
 * which HeadOut returns an outgoing cable. ShowTrainCommandSupportAction stops on this same
 * HeadOut lookup when it is null, so the menu item is offered only when that action can get past
 * its own check.
 */
#region

using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

#endregion

namespace Prisarix.Electrica.AddIn.CadContextMenu
{
    public sealed class TrainCommandsSupportChecker
    {
        [NotNull]
        private readonly IElBuildTrainService _buildTrainService;

        public TrainCommandsSupportChecker(IElBuildTrainService buildTrainService)
        {
            Guard.ThrowIf.Argument.IsNull(buildTrainService);

            _buildTrainService = buildTrainService;
        }

        #region Public methods

        public bool Support([NotNull] ReadOnlyCollection<IAcadObject> objects)
        {
            Guard.ThrowIf.Argument.IsNull(objects);

            if (objects.Count != 1)
            {
                return false;
            }

            var obj = objects.First();
            var cableOut = _buildTrainService.HeadOut(obj);

            return obj is ITrainSupport &&
                   cableOut != null;
        }

        #endregion
    }
}
