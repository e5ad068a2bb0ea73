/*
 * Decides whether a grooming space of a canal belongs to the ordinary or the fire-proof
 * specification. Vacuum spaces are always rejected. A space with no fire-proof cable system is
 * accepted only by the ordinary filter. A space that has one goes to the fire-proof filter when it
 * contains the FPC group, and to the ordinary filter when it does not. So an instance with
 * isFireProof false and one with isFireProof true split the non-vacuum spaces between them.
 */
using Prisarix.ObjectLib.WireCommon.Canals.Specification;
using Prisarix.OPS.BusBuilder.FireProofCable;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    public sealed class OpsSpecCanalCollectorFilter: ISpecCanalCollectorFilter
    {
        public OpsSpecCanalCollectorFilter(bool isFireProof)
        {
            _isFireProof = isFireProof;
            // The system container is created in fire-proof mode whatever _isFireProof is, and it
            // is kept for the filter's lifetime, so every lookup goes through the same instance.
            _fireProofSystemContainer = new OpsFireProofSystemContainer(isFireProofMode: true);
        }

        /// <inheritdoc />
        public bool IsSupportedSpace(IScsCanal? canal, GroomingSpaceItem spaceItem)
        {
            Guard.ThrowIf.Argument.IsNull(spaceItem, nameof(spaceItem));
            Guard.ThrowIf.Argument.IsNull(canal, nameof(canal));

            if (spaceItem.SpaceType == GroomingSpaceTypeEnum.Vacuum)
            {
                return false;
            }

            var dbCanal = canal.Db;
            Guard.ThrowIf.Variable.IsNull(dbCanal, nameof(dbCanal));

            // The fire-proof system is resolved from the canal's db object and then narrowed to
            // this particular space.
            var fireProofSystem = _fireProofSystemContainer.GetOrAdd(dbCanal).GetFireProofCableSystem(spaceItem);
            if (fireProofSystem == null)
            {
                // With no fire-proof system, the ordinary filter (false) accepts the space and the
                // fire-proof filter (true) rejects it.
                return !_isFireProof;
            }

            return (IsSupportedSpaceItem(spaceItem));
        }

        /// <summary>
        /// Определяет, поддерживается ли спец. обработкой указанный элемент записи о трассировке.
        /// </summary>
        /// <param name="spaceItem">Ассоциированный объект для даной записи о трассировке.</param>
        private bool IsSupportedSpaceItem(GroomingSpaceItem spaceItem)
        {
            // For isFireProof true, a space with FPC gives true and one without gives false; for
            // isFireProof false the results are reversed.
            return spaceItem.ContainsPueGroup(PueCableGroupEnum.FPC) == _isFireProof;
        }

        private readonly bool _isFireProof;

        private readonly OpsFireProofSystemContainer _fireProofSystemContainer;
    }
}
