using System;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Far end of a control connection: the slave that ScsControlCableMaster puts under the picked
    /// device and joins to an ElControlPort (its Master). The port reaches the device through it,
    /// and the device finds the ports it is controlled from through its child panels.
    /// </summary>
    [UgoType((int)ScsDevices.ControlPanel, Text = "ElControlPanel", Version = Version)]
    public sealed class ElControlPanel : AcadData, IPortSlave
    {
        public const int Version = 1;

        public ElControlPanel(IAcadNet net) : base(net)
        {
            IsRenamingContent = false;
            // The panel is always the receiving side of its port.
            IsSlave = true;
            TitleName = WireCommonLocalizationDictionary.Control.GetLocalizedString();
        }

        protected override string ContentNameDefault => WireCommonLocalizationDictionary.Control.GetLocalizedString();

        /// <summary>
        /// The port this panel is joined to, or null while it is not joined.
        /// </summary>
        private ElControlPort ControlPort => Master as ElControlPort;

        /// <summary>
        /// Names the controlled device; empty when the panel has no owning node.
        /// </summary>
        string IPortSlave.SlaveName => MainAcadNodeOwner != null ? MainAcadNodeOwner.TitleName : string.Empty;

        string IPortSlave.SlaveDbName => string.Empty;

        object IPortSlave.SlaveOwner => ParentObject;

        CwColor IPortSlave.TextColor => ControlPort != null ? CwColors.Black : CwColors.Red;

        public override Enum Image => Prisarix.ObjectLib.WireCommon.Db.Images.ControlConnection;
    }
}
