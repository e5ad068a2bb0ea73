/*
 * Describes a contact group inside a box: an A and a B contact set, the devices wired to it, and
 * its cord, routing and joint-use settings. Device and DeviceReturn each pair an IAcadObject
 * property with a string property and a Select method that returns object. AddConnection takes a
 * bus device together with an isReturn flag. Title, routing state and the structure form are also
 * held here.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Kit.PropertyPage;
using Prisarix.OPS.Enums;
using Prisarix.SCS;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.BoxStuff
{
    public interface IOpsBoxContactGroup : IAcadMasterSlaveObject, IStructureCompose, IContainerOwnerCategorized, ICustomPropetyPage, IPropertyGridImageProvider
    {
        /// <summary>
        /// GetContacts returns IOpsBoxContact items, the same type as these A and B properties.
        /// GetOpositeSide returns the enum type that each contact's ContactSide holds.
        /// </summary>
        IOpsBoxContact ABoxContacts { get; set; }
        IOpsBoxContact BBoxContacts { get; set; }
        List<IOpsBoxContact> GetContacts();
        OpsDeviceSelectionTypeEnum DeviceSelectionType { get; set; }
        /// <summary>
        /// UseTogether works alongside two other members: TogetherContactGroup holds a GlobalId and
        /// UseTogetherWith holds a string.
        /// </summary>
        bool UseTogether { get; set; }
        GlobalId TogetherContactGroup { get; set; }
        string UseTogetherWith { get; set; }

        ScsCord UsingCord { get; set; }
        string UsingCordTogether { get; set; }
        /// <summary>
        /// BoxCableRoutingPrp and BoxCableRouting share the OpsBoxCableRoutingEnum type but are
        /// separate properties, each with its own setter.
        /// </summary>
        OpsBoxCableRoutingEnum BoxCableRoutingPrp { get; set; }
        OpsBoxCableRoutingEnum BoxCableRouting { get; set; }

        string DevicePrp { get; set; }
        object SelectDevicePrp();
        IAcadObject Device { get; set; }
        string DeviceReturnPrp { get; set; }
        object SelectDeviceReturnPrp();
        IAcadObject DeviceReturn { get; set; }
        void AddConnection(IBusDevice device, bool isReturn);
        void UpdateTitle();
        bool WireRouted { get; set; }

        OpsBoxLinkContactSide GetOpositeSide();
        Form StructureForm { get; set; }
    }
}
