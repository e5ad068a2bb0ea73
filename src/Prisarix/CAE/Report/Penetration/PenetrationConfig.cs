/*
 * Empty Config subclass that holds the penetration report's configuration.
 */
using Prisarix.Studio;

#pragma warning disable CS1591

namespace Prisarix.CAE.Report.Penetration;

internal class PenetrationConfig : Config
{
    public PenetrationConfig()
    {
    }
}
