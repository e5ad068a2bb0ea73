/*
 * Brings a workplace's ports in line with the port list of its database kit, matching them by
 * PortMark. Ports the kit lists but the drawing lacks are created. Ports in the drawing with no
 * kit entry are deleted. Every remaining port gets a reference to its kit entry. Example: kit
 * marks A and B, drawing marks A and C, so A is kept, B is created and C is deleted.
 */
using System.Linq;
using Prisarix.Platform.DbSyncronization;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    [DbSyncStrategy(typeof(ScsWorkPlace))]
    public sealed class ScsWorkPlaceDbItemSyncStrategy : IDbItemSyncStrategy
    {
        void IDbItemSyncStrategy.Run(object obj)
        {
            var wp = obj as ScsWorkPlace;
            if (wp == null)
            {
                return;
            }

            // A DbId of -1 means the workplace has no kit to synchronize against.
            if (wp.DbId == -1)
            {
                return;
            }

            var needSave = false;
            var portList = wp.WpPorts;
            var dbPortList = wp.Db.WpPorts;
            foreach (var portDbKit in dbPortList)
            {
                // Matched ports are removed from portList, so after the loop the list holds only
                // ports that have no kit entry.
                var workPlace = portList.FirstOrDefault(p => p.PortMark == portDbKit.PortMark);
                if (workPlace != null)
                {
                    portList.Remove(workPlace);
                }
                else
                {
                    // A missing port is created on the workplace's paper and copies the
                    // workplace's markers where its own are empty.
                    workPlace = wp.Net.ObjectFactory.CreateDo<ScsPort>(wp.AcId.paperId);
                    workPlace.PortMark = portDbKit.PortMark;
                    workPlace.TitleName = portDbKit.Text;
                    workPlace.CopyMarkersFromObjectIfEmpty(wp);
                    wp.AddChild(workPlace);
                    needSave = true;
                }

                // Both matched and newly created ports are linked to their kit entry.
                workPlace.DbPort = portDbKit;
            }

            foreach (var portNeedDelete in portList)
            {
                portNeedDelete.Delete();
            }

            // The workplace is saved when surplus ports were deleted or missing ports were added
            // above.
            if (portList.Count > 0)
            {
                needSave = true;
            }

            if (needSave)
            {
                wp.Save();
            }
        }
    }
}
