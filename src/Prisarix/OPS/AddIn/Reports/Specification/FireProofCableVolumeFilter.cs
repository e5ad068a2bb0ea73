/*
 * Selects which cables count toward a fire-proof system and turns the selected cables into
 * specification cord items. IsSupportedCable is passed as a predicate to canal group cable
 * queries. It accepts a cable segment only if it is a power cable of type AplOtherNotAuto in the
 * "FPC" group whose volumes overlap those of the canal space. When a space label was given, the
 * space must also carry that label. GetDbWires then turns the resulting id to quantity map into
 * ScsCord items with the cord safety coefficient applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.SCS;
using Prisarix.Studio;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    public sealed class FireProofCableVolumeFilter
    {
        /// <summary>
        /// A null or empty label switches off the space-label check in IsSupportedCable.
        /// </summary>
        public FireProofCableVolumeFilter(string? spaceLabel = null)
        {
            _spaceLabel = spaceLabel;
        }

        public bool IsSupportedCable(ScsSegmentCable cableSegment, CanalGroupSpaceData canalSegment)
        {
            // Each check returns false at the first mismatch, so later checks run only for power
            // cables of the right type.
            if ( cableSegment.AppType != ApplicationTypeEnum.AplOtherNotAuto )
            {
                return false;
            }

            if (cableSegment.ConnectionType != CableTypeEnum.POWER)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(_spaceLabel) && canalSegment.SpaceItem.SpaceLabel != _spaceLabel)
            {
                return false;
            }

            if (cableSegment.PueCableGroup != "FPC")
            {
                return false;
            }

            // A cable passes only if it shares at least one volume with the canal space; a space
            // with no volumes rejects every cable.
            return canalSegment.SpaceItem.Volumes.Any(volume => cableSegment.VolumeItems.Contains(volume));
        }

        /// <summary>
        /// Создает элементы спецификации кабелей.
        /// </summary>
        public IReadOnlyList<IDbSpecificationObject> GetDbWires(IAcadNet net, IReadOnlyDictionary<int, double> wires)
        {
            var result = new List<IDbSpecificationObject>();
            // SafeCoefStatic acts as a percentage: if it were 10, coef would be 1.1 and a quantity
            // of 25.0 would become 27.5.
            var coef = ( 1.0 + ScsCord.SafeCoefStatic / 100.0 );

            foreach (var wire in wires)
            {
                // Each dictionary entry gives one ScsCord carrying the entry's database id; an
                // empty map gives an empty list.
                var dbWire = new ScsCord(net)
                {
                    DbId = wire.Key,
                    SpecCount =  wire.Value * coef
                };
                result.Add(dbWire);
            }

            return result;
        }

        private readonly string? _spaceLabel;
    }
}
