/*
 * Runs when a project net is loaded for checks. NetLoaded first builds the net's groups with
 * IElGroupBuilder, then calculates the net with IElNetCalculator.
 */
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Utils;
using JetBrains.Annotations;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.AddIn.Project
{
    [Component]
    public sealed class ElProjectChecksOnLoadNetHandler : IProjectCheckOnNetLoadHandler
    {
        [NotNull]
        private readonly IElGroupBuilder _groupNetBuilderService;
        [NotNull]
        private readonly IElNetCalculator _elNetCalculator;

        public ElProjectChecksOnLoadNetHandler([NotNull] IElGroupBuilder groupNetBuilderService,
            [NotNull] IElNetCalculator elNetCalculator)
        {
            Guard.ThrowIf.Argument.IsNull(groupNetBuilderService);
            Guard.ThrowIf.Argument.IsNull(elNetCalculator);

            _groupNetBuilderService = groupNetBuilderService;
            _elNetCalculator = elNetCalculator;
        }

        public void NetLoaded(Acad.IAcadNet net)
        {
            // The group build runs before the calculation, so the calculator works on the net
            // after its groups have been built; swapping the two calls changes that.
            _groupNetBuilderService.BuildNetGroups(net);
            _elNetCalculator.CalculateAcadNet(net);
        }
    }
}
