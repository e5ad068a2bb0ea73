/*
 * Port slave that sits under a fider or consumer section and describes its owner to the port
 * system. Name, database name and image come from the parent, preferring what an IPortSlaveOwner
 * parent supplies. Its text color shows whether a master is linked, and a master change notifies
 * the owning node.
 */
#region Using Directives

using System;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

#endregion

namespace Prisarix.Electrica
{
    [UgoType((int)ElDevices.FiderSlave, Text = "ElFiderSlave", Version = ElFiderSlave.Version)]
    public sealed class ElFiderSlave : AcadData, IFiderSlave
    {
        public const int Version = 3;

        public ElFiderSlave(IAcadNet net)
            : base(net)
        {
            // Marked as a slave and given the localized fider title at construction.
            IsSlave = true;
            TitleName = WireCommonLocalizationDictionary.FIDER.GetLocalizedString();
        }

        string IPortSlave.SlaveName
        {
            get
            {
                // Without a parent, the name, database name and image are all null.
                if (ParentObject == null)
                {
                    return null;
                }

                IPortSlaveOwner portOwner = ParentObject as IPortSlaveOwner;
                if (portOwner != null)
                {
                    return portOwner.PortSlaveTitle;
                }

                // A fider parent is shown with its main owner's title first, as in "owner :
                // fider"; any other parent shows only its own title.
                return ParentObject is CaeFider ? $"{MainOwner.TitleName} : {ParentObject.TitleName}" : ParentObject.TitleName;
            }
        }

        string IPortSlave.SlaveDbName
        {
            get
            {
                if (ParentObject == null)
                {
                    return null;
                }

                IPortSlaveOwner portOwner = ParentObject as IPortSlaveOwner;
                if (portOwner != null)
                {
                    return portOwner.DbName;
                }

                // Null when the parent has no database reference.
                return (ParentObject as IRefToDb)?.RefToDb?.DbName;
            }
        }

        Enum IPortSlave.Image
        {
            get
            {
                if (ParentObject == null)
                {
                    return null;
                }

                IPortSlaveOwner portOwner = ParentObject as IPortSlaveOwner;
                if (portOwner != null)
                {
                    return portOwner.Image;
                }

                return ParentObject.Image;
            }
        }

        object IPortSlave.SlaveOwner => ParentObject;

        protected override void OnChangeMaster()
        {
            // Lets the top node react when the master changes; nothing happens when there is no
            // such owner.
            MainAcadNodeOwner?.OnObjectChanged();
        }

        CwColor IPortSlave.TextColor
        {
            // Green once linked to a master, magenta while unlinked.
            get { return Master != null ? CwColors.Green : CwColors.Magenta; }
        }
    }
}
