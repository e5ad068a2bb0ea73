using System.Collections.Generic;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Nodes
{
    /// <summary>
    /// How a unit of a node stands in the project: whether a field device is mounted ‹into›
    /// its cabinet and the field devices of a node standing 'On site'.
    /// </summary>
    public static class UnitInstallation
    {
        /// <summary>
        /// Whether a unit's device is mounted into its cabinet rather than standing on site.
        /// Only a field device has an 'Installation'.
        /// </summary>
        public static bool IsMountedInCabinet(this DbAsuNodeTemplateUnit unit)
        {
            Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));

            // Any installation other than On site counts as mounted, and units that are not field
            // devices never count.
            return unit is DbAsuNodeTemplateFieldDevice fieldDevice && !fieldDevice.Installation.IsOnSite();
        }

        /// <summary>The cabinet a node is mounted in, when it is a mounted box.</summary>
        public static DbAsuCabinet? OwnCabinet(this DbAsuNodeInstance node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            // Only a standalone node whose own unit is mounted gets a cabinet; a template node
            // yields null even if Cabinet is set.
            return node.IsStandalone && node.OwnUnit.IsMountedInCabinet()
                       ? node.Cabinet
                       : null;
        }

        /// <summary>
        /// The 'On site' field devices of a node, in its units' order, the positions counted
        /// over all of its units.
        /// </summary>
        public static IEnumerable<OnSiteDevice> OnSiteFieldDevices(this DbAsuNodeInstance node)
        {
            Guard.ThrowIf.Argument.IsNull(node, nameof(node));

            return OnSiteFieldDevicesOf(node.Units());
        }

        /// <inheritdoc cref="OnSiteFieldDevices(DbAsuNodeInstance)"/>
        private static IEnumerable<OnSiteDevice> OnSiteFieldDevicesOf(ImmutableArray<DbAsuNodeTemplateUnit> units)
        {
            // The index counts every unit, so positions keep their place among all units even when
            // non-field or mounted units are skipped. With units [field on site, controller, field
            // on site], the positions are 0 and 2.
            for (int index = 0; index < units.Length; index++)
            {
                if (units[index] is DbAsuNodeTemplateFieldDevice fieldDevice &&
                    fieldDevice.Installation.IsOnSite())
                {
                    yield return new OnSiteDevice(fieldDevice, index);
                }
            }
        }
    }
}
