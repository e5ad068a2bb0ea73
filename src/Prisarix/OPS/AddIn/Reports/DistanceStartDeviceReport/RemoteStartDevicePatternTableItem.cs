/*
 * Serializable pattern table item type that RemoteStartDeviceTableAttribute assigns to the remote
 * start device table.
 */
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.OPS.AddIn.Localization;


namespace Prisarix.OPS.AddIn.Reports.DistanceStartDeviceReport
{
    [ItemSerializable]
    public sealed class RemoteStartDevicePatternTableItem : PatternTableItem
    {
    }
}
