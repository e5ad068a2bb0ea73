/*
 * Pairs a radiator with its catalogue record for the radiator product publisher; either one may be
 * null.
 */
namespace Prisarix.Heating.Nets.Radiators;

using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Heating.DbObjects;

[EvosProduct(typeof(DbRadiatorEvosProductPublisher))]
public sealed class RadiatorPublishingContext
{
    public Radiator? Radiator { get; set; }

    public DbRadiator? DbRadiator { get; set; }
}
