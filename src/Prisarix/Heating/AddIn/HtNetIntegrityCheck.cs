/*
 * Checks the integrity of heating trunks by building on the base net-integrity check. It supplies
 * the starting nodes, which are the heating inputs, decides which node kinds take part and sets
 * stand pipes aside. After the base pass, vertical pipes are judged by whether any trace connected
 * to them lies in one of the found nets. Stand pipes are judged by trunk name: all stand pipes
 * sharing a trunk name are marked valid if at least one of them passes the collection test, and
 * all are marked invalid otherwise. The net service is used only to look up the traces connected
 * to vertical pipes.
 */
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Common.Nets;
using Prisarix.Heating.Nets;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Fitting;
using Prisarix.Piping.Common.Fixture;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Platform.Localization;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Heating.Nets.Collector;
using Prisarix.Piping.Common.Base;

namespace Prisarix.Heating.AddIn
{
    /// <summary>
    /// Проводит проверку сетей отопления на целостность
    /// </summary>
    public sealed class HtNetIntegrityCheck : NetIntegrityCheck
    {
        /// <summary>
        /// Used only in CheckVerticalTraces to get the traces connected to each vertical pipe.
        /// </summary>
        private readonly IAcadNetService _netService;

        /// <summary>
        /// Создает экземпляр <see cref="HtNetIntegrityCheck"/>
        /// </summary>
        public HtNetIntegrityCheck(IAcadNet net, IAcadNetService netService)
            : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(netService, nameof(netService));

            _netService = netService;

            Text = PipingCommonLocalizationDictionary.Целостность_магистралей_отопления.GetLocalizedString();

            NameOfCheck = PipingCommonLocalizationDictionary.HtTrunksIntegrityCheck.GetLocalizedString();
        }

        /// <inheritdoc/>
        protected override List<GlobalId> SystemInputs
        {
            get
            {
                // The starting ids are the AcId values of nodes that are both IAcadObject and
                // IHeatingInput. Nodes that do not implement IAcadObject are dropped before the
                // inlet test.
                return AcadNet.Nodes
                    .OfType<IAcadObject>()
                    .Where(IsInlet)
                    .Select(acadNode => acadNode.AcId)
                    .ToList();
            }
        }

        private bool IsInlet(IAcadObject node)
        {
            return node is IHeatingInput;
        }

        /// <inheritdoc/>
        protected override bool IsSkipped(IAcadNode node)
        {
            // Stand pipes are excluded from the base pass; AfterCheck picks them out of its
            // skipped list and judges them together by trunk.
            if (node is TbStandPipe)
            {
                return true;
            }
            return false;
        }

        /// <inheritdoc/>
        protected override void AfterCheck(List<IList<GlobalId>> nets, List<INode> skipped)
        {
            // Vertical pipes are decided first and separately from the grouped stand pipes.
            CheckVerticalTraces(nets);

            // groupToStatus maps each trunk name to its stand pipes, and groupName2IsInNets
            // records whether any stand pipe of that trunk passed the collection test.
            var groupToStatus = new Dictionary<string, List<TbStandPipe>>();
            var groupName2IsInNets = new Dictionary<string, bool>();
            foreach (var skipNode in skipped)
            {
                var standPipe = skipNode as TbStandPipe;
                // Skipped nodes that are not stand pipes are ignored here.
                if (standPipe == null) continue;
                List<TbStandPipe> list;
                if (!groupToStatus.TryGetValue(standPipe.TrunkName, out list))
                {
                    list = new List<TbStandPipe>();
                    groupToStatus.Add(standPipe.TrunkName, list);
                }
                list.Add(standPipe);

                bool isValid;
                if (!groupName2IsInNets.TryGetValue(standPipe.TrunkName, out isValid))
                {
                    groupName2IsInNets.Add(standPipe.TrunkName, false);
                    isValid = false;
                }
                // Once a trunk is true it stays true, and IsInCollection is not called again for
                // it. For trunk A with pipes p1 (not found), p2 (found) and p3, the flag becomes
                // false after p1, true after p2, and p3 is not tested.
                if (!isValid)
                {
                    groupName2IsInNets[standPipe.TrunkName] = IsInCollection(standPipe, nets);
                }
            }

            // A second pass is needed because a trunk's flag is final only after every skipped
            // node has been seen. In the example above, deciding p1 at once would wrongly leave it
            // invalid even though the whole trunk ends up valid.
            foreach (var groupToStatu in groupToStatus)
            {
                var isValid = groupName2IsInNets[groupToStatu.Key];
                foreach (var standPipe in groupToStatu.Value)
                {
                    if (isValid) AddToValid(standPipe);
                    else AddToInvalid(standPipe);
                }
            }

        }

        private void CheckVerticalTraces(List<IList<GlobalId>> nets)
        {
            var verticalTraces = AcadNet.GetNodes<TbVerticalPipe>();
            foreach (var verticalTrace in verticalTraces)
            {
                // A null entry throws here rather than reaching the net service.
                Guard.ThrowIf.Variable.IsNull(verticalTrace, nameof(verticalTrace));

                // A vertical pipe with no connected traces is marked invalid, since Any on an
                // empty sequence returns false.
                if (_netService.GetConnectedTraces(verticalTrace).Any(trace => IsInCollection(trace, nets)))
                {
                    AddToValid(verticalTrace);
                }
                else
                {
                    AddToInvalid(verticalTrace);
                }
            }
        }

        /// <inheritdoc/>
        protected override bool ShouldBeChecked(INode node)
        {
            // Only these node kinds take part in the check; every other node returns false.
            if (node is VsDataObject) return true;

            if (node is TbVerticalTraceObject) return true;

            if (node is TbFixtureBase) return true;

            if (node is TbFittingBase) return true;

            if (node is TbTrace) return true;

            if (node is TbStandPipe) return true;

            if (node is HeatingReDrawableDevice) return true;

            if (node is HeatingOutput) return true;

            if (node is Collector) return true;

            return false;
        }
    }
}
