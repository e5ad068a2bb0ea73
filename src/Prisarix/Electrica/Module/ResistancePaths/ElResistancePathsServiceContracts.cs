/*
 * Result types from the resistance-path service. There is one ElResistanceItem for each shell or
 * protection device, each ElFiderDescription inside it covers one feeder, and that feeder's Chain
 * lists its segments in order.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;

namespace Prisarix.Electrica.Module.ResistancePaths
{
    public struct ElResistanceItem
    {
        public ILabeledObject Shell { get; set; }
        public IReadOnlyList<ElFiderDescription> FiderDescriptions;
    }

    public struct ElFiderDescription
    {
        public ICaeFider Fider { get; set; }
        public IReadOnlyList<ChainSegmentWithLevel> Chain { get; set; }
    }

    public sealed class ChainSegmentWithLevel
    {
        public IChainSegment Data { get; set; }
        /// <summary>
        /// False for segments taken from ChainBefore and true for those taken from
        /// MinChainFromThis.
        /// </summary>
        public bool IsDownSystem { get; set; }
    }
}
