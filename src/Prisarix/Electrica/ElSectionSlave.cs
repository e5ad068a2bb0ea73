/*
 * Represents the slave end of a section connection. Through its IPortSlave members it reports the
 * name, database name and image of its parent object, and uses the parent's IPortSlaveOwner values
 * when the parent provides them. It picks its text color by whether a master is attached.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.Markable;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Utils;
using System;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Режим - Слейв присоединения
    /// </summary>
    [UgoType(3056, Text = "ElSectionSlave", Version = Version)]
    public sealed class ElSectionSlave : AcadData, ISectionSlave
    {
        #region public~

        /// <summary>
        /// Версия
        /// </summary>
        public const int Version = 3;

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ElSectionSlave(IAcadNet net) : base(net)
        {
            // Sets the slave role; ElSwitchSection builds its IPort.Slaves list from slave
            // references whose object is an ElSectionSlave.
            IsSlave = true;
            TitleName = "ElSectionSlave";
        }

        #endregion

        #region IPortSlave
        
        string IPortSlave.SlaveName
        {
            get
            {
                if (null == ParentObject)
                {
                    return string.Empty;
                }

                // A parent that implements IPortSlaveOwner, such as ElSwitchSection, supplies a
                // composite "parent : section" title; any other parent falls back to its own
                // TitleName.
                if (ParentObject is IPortSlaveOwner owner)
                {
                    return owner.PortSlaveTitle;
                }

                return ParentObject.TitleName;
            }
        }

        string IPortSlave.SlaveDbName
        {
            get
            {
                if (null == ParentObject)
                {
                    return string.Empty;
                }

                if (ParentObject is IPortSlaveOwner owner)
                {
                    return owner.DbName;
                }

                // Without the owner interface, the name comes from the parent's database
                // reference; a null reference gives an empty string, the same as a missing parent.
                if (null != ParentObject.RefToDb)
                {
                    return ParentObject.RefToDb.DbName;
                }

                return string.Empty;
            }
        }

        Enum IPortSlave.Image
        {
            get
            {
                if (null == ParentObject)
                {
                    // With no parent there is no image, so null is returned rather than a default
                    // picture.
                    return null;
                }

                if (ParentObject is IPortSlaveOwner owner)
                {
                    return owner.Image;
                }

                return ParentObject.Image;
            }
        }

        object IPortSlave.SlaveOwner => ParentObject;

        CwColor IPortSlave.TextColor
        {
            get
            {
                // Magenta marks a slave that has no master attached, and green marks one that is
                // connected.
                if (null == Master)
                {
                    return CwColors.Magenta;
                }

                return CwColors.Green;
            }
        }
        #endregion

    }
}
