/*
 * Loads a new net, builds its groups and runs the Kz calculator twice over the main shells and
 * every CaeFider node, first with IsCalcMinMode off and then on. It then reads the KzResult stored
 * on each feeder and turns it into ordered chain segments. The results are grouped first by each
 * shell that is not a sub-board, in ShellComparer order, and then by each ElSingleBox whose feeder
 * is a Kz protection device. The private overload only reads results that are already stored, so
 * it depends on the two CalculateKz calls having run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Electrica.Module.ResistancePaths
{
    [Component]
    public sealed class ElResistancePathsService : IElResistancePathsService
    {
        private readonly IAcadNetFactory _netFactory;
        private readonly IElGroupBuilder _elGroupBuilder;
        private readonly IElKzCalculator _elKzCalculator;

        public ElResistancePathsService(IAcadNetFactory netFactory, IElGroupBuilder elGroupBuilder,
            IElKzCalculator elKzCalculator)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(elGroupBuilder, nameof(elGroupBuilder));
            Guard.ThrowIf.Argument.IsNull(elKzCalculator, nameof(elKzCalculator));

            _netFactory = netFactory;
            _elGroupBuilder = elGroupBuilder;
            _elKzCalculator = elKzCalculator;
        }

        /// <summary>
        /// The net is loaded and grouped on each call. calcMode is read after the min-mode pass, so
        /// it reflects the calculator's parameters as that second pass left them.
        /// </summary>
        public IReadOnlyList<ElResistanceItem> BuildResistancePaths(out KzCalcModeEnum calcMode)
        {
            var net = _netFactory.NewNet();
            net.Load(false, null);
            _elGroupBuilder.BuildNetGroups(net);

            var shells = net.Nodes.OfType<IFidersShell>().Where(s => s.IsMainShell).ToList();

            // The parameter flag and the last argument are switched together, false for the first
            // pass and true for the second, so that each pass runs in one consistent mode.
            _elKzCalculator.KzParameters.IsCalcMinMode = false;
            _elKzCalculator.CalculateKz(shells, net.Nodes.OfType<CaeFider>(), false);

            _elKzCalculator.KzParameters.IsCalcMinMode = true;
            _elKzCalculator.CalculateKz(shells, net.Nodes.OfType<CaeFider>(), true);

            calcMode = _elKzCalculator.KzParameters.KzCalcMode;

            return BuildResistancePaths(net);
        }

        [NotNull]
        private IReadOnlyList<ElResistanceItem> BuildResistancePaths([NotNull] IAcadNet net)
        {
            var list = new List<ElResistanceItem>();

            // Every IShell node is cast to IFidersShell here, so a shell of any other type throws
            // InvalidCastException.
            var shells = net.Nodes.OfType<IShell>().Where(x => !((IFidersShell)x).IsSubBoard).ToList();
            shells.Sort(new ShellComparer());

            foreach (var shell in shells)
            {
                var fiderDescriptions = new List<ElFiderDescription>();
                ((IFidersShell)shell).OutFiders.OfType<ElFider>().ForEach(f => AddFiderResistances(f, fiderDescriptions, false));

                list.Add(new ElResistanceItem
                {
                    Shell = shell,
                    FiderDescriptions = fiderDescriptions
                });
            }

            var resistiveProtectionDevices = net.Nodes.OfType<ElSingleBox>()
                .Where(x => ((CaeFider)x.Fider)?.IsKzProtectionDevice == true)
                .ToList();

            foreach (var device in resistiveProtectionDevices)
            {
                var fiderDescriptions = new List<ElFiderDescription>();
                // Passing true drops the first segment of MinChainFromThis for these device
                // entries.
                AddFiderResistances(device.Fider, fiderDescriptions, true);

                list.Add(new ElResistanceItem
                {
                    Shell = device,
                    FiderDescriptions = fiderDescriptions
                });
            }

            return list;
        }

        private void AddFiderResistances([NotNull] ICaeFider fider, [NotNull] ICollection<ElFiderDescription> list, bool isThisItemDuplicated)
        {
            // A feeder with no CalcResult or no KzResult returns before adding anything, so it
            // does not appear in the list at all.
            var calcResult = ((IElSupplyObject)fider).CalcResult?.KzResult;
            if (calcResult == null)
            {
                return;
            }

            // Segments from ChainBefore come first and are marked upstream. Segments from
            // MinChainFromThis follow and are marked downstream, so the chain reads in that order.
            var chain = new List<ChainSegmentWithLevel>();
            if (calcResult.ChainBefore != null)
            {
                chain.AddRange(calcResult.ChainBefore.Select(x => new ChainSegmentWithLevel
                {
                    Data = x,
                    IsDownSystem = false
                }));
            }

            if (calcResult.MinChainFromThis != null)
            {
                IEnumerable<Prisarix.ObjectLib.WireCommon.CabelSupply.IChainSegment> item = calcResult.MinChainFromThis;
                if (isThisItemDuplicated)
                {
                    // For example, a MinChainFromThis with three segments adds only the last two
                    // when this flag is set.
                    item = item.Skip(1);
                }

                chain.AddRange(item.Select(x => new ChainSegmentWithLevel
                {
                    Data = x,
                    IsDownSystem = true
                }));
            }

            var elFiderDescription = new ElFiderDescription
            {
                Fider = fider,
                Chain = chain
            };

            list.Add(elFiderDescription);
        }
    }
}
