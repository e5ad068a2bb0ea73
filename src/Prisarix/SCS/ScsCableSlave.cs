/*
 * Models the input end of a cable link, the slave that an output port connects to. It starts
 * flagged as slave with a fixed localized title, takes its slave name from the owning drawing
 * node, or an empty string when there is none, and exposes its parent as the slave owner.
 */
using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using System;
using Prisarix.CAE;

namespace Prisarix.SCS
{
    [UgoType(2040, Text = "ScsCabelSlave", Version = 3)]
    public sealed class ScsCableSlave : AcadData, IPortSlave
    {
        public const int Version = 3;
        public ScsCableSlave(IAcadNet net) : base(net)
        {
            IsRenamingContent = false;
            IsSlave = true;
            TitleName = WireCommonLocalizationDictionary.TheInputLine.GetLocalizedString();
        }

        protected override string ContentNameDefault => WireCommonLocalizationDictionary.TheInputLine.GetLocalizedString();

        string IPortSlave.SlaveName => MainAcadNodeOwner != null ? MainAcadNodeOwner.TitleName : string.Empty;
        string IPortSlave.SlaveDbName => string.Empty;
        public object SlaveOwner => ParentObject;

        CwColor IPortSlave.TextColor => CwColors.Black;

        public override Enum Image { get { return ObjectLib.WireCommon.Db.Images.ImgCabelIn; } }
    }
}
