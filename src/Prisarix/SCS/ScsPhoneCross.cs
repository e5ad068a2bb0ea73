/*
 * Phone cross that exposes its profiles' own ports as room-slave ports and colours its port-slave
 * text by connection state. Both members rebuild their lists from ProfileList on every read.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Utils;
using Prisarix.Platform.Platform;

namespace Prisarix.SCS
{
    [Serializable]
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsCrossDescription,
        Category = WireCommonLocalizationDictionary.PlanningElement)]
    [UgoType(2029, Text = ObjectLibScsLocalizationDictionary.Mat_5109, Version = Version)]
    public sealed class ScsPhoneCross : ScsBaseCross, IRoomSlavePortsProvider, IPortSlave
    {
        public const int Version = 17;

        public ScsPhoneCross(IAcadNet net) : this(net, CwPlatform.ResolveNotNull<IContainer>())
        {
        }

        public ScsPhoneCross(IAcadNet net, IContainer container) : base(net, container)
        {
        }

        /// <summary>
        /// Copies GroupPorts into a new list typed as IAcadObject for room consumers.
        /// </summary>
        List<IAcadObject> IRoomSlavePortsProvider.Ports
        {
            get
            {
                return new List<IAcadObject>(GroupPorts.ToArray());
            }
        }

        public List<ScsGroupPort> GroupPorts
        {
            get
            {
                List<ScsGroupPort> l = new List<ScsGroupPort>();
                foreach (ScsPhoneProfile profile in ProfileList)
                {
                    l.AddRange(profile.OwnPortList);
                }
                return l;
            }
        }

        /// <summary>
        /// Because the class lists IPortSlave again, this explicit member replaces the base's black
        /// colour when read through that interface. It returns magenta as soon as any group port
        /// has no Master and green otherwise, so a cross with no ports is green.
        /// </summary>
        CwColor IPortSlave.TextColor
        {
            get
            {
                foreach (ScsGroupPort groupPort in GroupPorts)
                {
                    if (groupPort.Master == null)
                    {
                        return CwColors.Magenta;
                    }
                }
                return CwColors.Green;
            }
        }
    }
}
