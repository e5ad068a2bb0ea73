/*
 * Group tree node for a device. For a given fider it gathers the consumers and supply objects fed
 * through it, and it can also rebuild its control-connection net. Consumer gathering follows
 * section port masters recursively through their ports' slaves, with _processedPortMasters as the
 * visited set for that walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.SCS;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Studio;
using Prisarix.Et;

namespace Prisarix.CAE
{
    public class ElGroupDevice : ElGroupNetItem, IControlConnectionDevice, ICwWeakEventListener
    {
        private readonly List<ISectionPortMaster> _processedPortMasters = [];

        public ElGroupDevice(ElGroupNet grNet)
        {
        }
        
        public override void AddOwnConsumers(CaeFider fider)
        {
            ICaeFider? deviceFider = null;
            if (ItemObject is IFiderObject fObj)
            {
                deviceFider = fObj.GetFider();
            }

            // Consumers count only when the device's own fider equals the fider passed in; a
            // device without a fider object has null here.
            if (ItemObject is CaeConsumer consumer && deviceFider == fider)
            {
                if (ItemObject is IComplexPartConsumer complexConsumer)
                {
                    DirectConsumers.AddRange(complexConsumer.GetComplexConsumerData());
                }
                else
                {
                    DirectConsumers.AddRange(consumer.GetConsumerData());
                }
            }

            // Clearing before and after the walk gives each call an empty visited set.
            _processedPortMasters.Clear();

            if (ItemObject is ISectionPortMaster portMaster && deviceFider == fider)
            {
                foreach (var cae in GetSectionMasterConsumers(portMaster))
                {
                    ConsumerData<ConsumerDataContainer>.AddUniqRange(DirectConsumers, cae.GetConsumerData());
                }
            }

            _processedPortMasters.Clear();

            // A sub-fider's supply object is added whichever fider was passed in.
            if (ItemObject is CaeFider subFider)
            {
                if (subFider.SupplyObject != null)
                {
                    SupplyConsumers.Add(subFider.SupplyObject);
                }
            }
        }

        private List<CaeConsumer> GetSectionMasterConsumers(ISectionPortMaster portMaster)
        {
            // An already visited master yields nothing, which stops loops between masters that
            // feed each other.
            if (_processedPortMasters.Contains(portMaster))
                return new List<CaeConsumer>();
            _processedPortMasters.Add(portMaster);

            var res = new List<CaeConsumer>();
            foreach (var port in portMaster.PortList)
            {
                // Slaves are mapped to their main owner object. Consumers are added without
                // duplicates, and nested masters are expanded recursively.
                foreach (var slave in port.Slaves.OfType<IAcadObject>().Select(slaveObj => slaveObj.MainAcadNodeOwner))
                {
                    if (slave is CaeConsumer cae)
                    {
                        CaeConsumer.AddUniq(res, cae);
                    }
                    else if (slave is ISectionPortMaster portMaster2)
                    {
                        CaeConsumer.AddUniqRange(res, GetSectionMasterConsumers(portMaster2));
                    }
                }
            }

            return res;
        }

        public double DeviceHeight { get; set; }
        
        public List<EtConnNetItem> ControlConnections { get; set; }

        internal void BuildControlNet(IAcadObject? device)
        {
            if (device == null)
            {
                return;
            }

            // A null device leaves the net unchanged; otherwise the build starts from an empty
            // collection.
            ControlConnectionDeviceExtenstion.BuildControlNet(this, device, []);
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Renames the node to the sender's title; any other sender is reported as not handled.
            if (sender is IAcadObject acadObject)
            {
                Text = acadObject.TitleName;
                return true;
            }

            return false;
        }
    }
}
