/*
 * Decides which objects are actually attached or detached when a slave is connected to or removed
 * from a master, and registers itself as the connecting resolver during Initialize. On add, a
 * complex lighting is replaced by its individual lightings. A fider master also pulls in objects
 * already attached below a switch, box, single box or switch section. On remove only the
 * complex-lighting expansion applies, and in both cases the slave itself is appended last unless
 * it was expanded.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ModuleBase;
using Prisarix.SCS;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    [Component]
    public sealed class EsnDeviceConnectingResolver : CwComponent, IMasterDeviceConnectingResolver
    {
        private readonly IMasterDeviceConnecting _masterDeviceConnecting;

        public EsnDeviceConnectingResolver(IMasterDeviceConnecting masterDeviceConnecting)
        {
            _masterDeviceConnecting = masterDeviceConnecting;
        }

        public override void Initialize()
        {
            // Hands this instance to the shared connecting service; until Initialize runs, the
            // resolve methods are not wired in.
            _masterDeviceConnecting.ConnectingResolver = this;
        }

        /// <summary>
        /// Example: adding a complex lighting with three lightings yields those three and not the
        /// complex itself; adding a switch to a fider yields the switch's attached objects followed
        /// by the switch.
        /// </summary>
        public List<IAcadMasterSlaveObject> ResolveMasterSlaveObjectOnAdd(IAcadMasterSlaveObject master, IAcadMasterSlaveObject slave)
        {
            List<IAcadMasterSlaveObject> list = new List<IAcadMasterSlaveObject>();
            // Cleared only for a complex lighting, whose member lightings stand in for it.
            bool add = true;
            var compLighting = slave as ElComplexLighting;
            if (compLighting!=null)
            {
                list.AddRange(compLighting.Lightings);
                add = false;
            }
            // Only a fider master triggers the deeper collection; the checks below are
            // independent, so an object matching several of them contributes from each.
            if (master is ElFider)
            {
                var eswitch = slave as ElSwitch;
                if (eswitch!=null)
                {
                    list.AddRange(eswitch.GetAttachedObjects());
                }

                var elBox = slave as ElBox;
                if (elBox!=null)
                {
                    // Walks every child fider of the box and adds whatever is attached to each
                    // one.
                    var fiders = elBox.GetChildren<ElFider>();
                    foreach (var fider in fiders)
                    {
                        foreach (IAcadNode attachedObject in fider.GetAttachedObjects())
                            list.Add((IAcadMasterSlaveObject)attachedObject);
                    }
                }

                var elSingleBox = slave as ElSingleBox;
                if (elSingleBox != null)
                {
                    var fider = elSingleBox.Fider;
                    if (fider != null)
                    {
                        list.AddRange(fider.GetAttachedObjects());
                    }
                }

                // Follows the slave's section-slave child to its master; when that master is a
                // switch section, the section's main node owner joins the list.
                var slaveSection = ((IAcadObject)slave).GetChild<ElSectionSlave>();
                AcadObject? scsSection = slaveSection?.Master as ElSwitchSection;
                var scsSectionNodeOwner = scsSection?.MainAcadNodeOwner as AcadNode;
                if (scsSection != null)
                {
                    list.Add((IAcadMasterSlaveObject)scsSectionNodeOwner);
                }
            }

            if (add)
            {
                list.Add(slave);
            }

            return list;
        }

        /// <summary>
        /// Mirrors the add path without the fider-specific collection, so removing from a fider
        /// detaches only the slave or its lightings.
        /// </summary>
        public List<IAcadMasterSlaveObject> ResolveMasterSlaveObjectOnRem(IAcadMasterSlaveObject master, IAcadMasterSlaveObject slave)
        {
            List<IAcadMasterSlaveObject> list = new List<IAcadMasterSlaveObject>();
            bool add = true;
            var compLighting = slave as ElComplexLighting;
            if (compLighting != null)
            {
                list.AddRange(compLighting.Lightings);
                add = false;
            }

            if (add)
            {
                list.Add(slave);
            }

            return list;
        }
    }
}
