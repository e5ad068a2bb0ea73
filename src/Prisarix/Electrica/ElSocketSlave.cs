using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.CAE;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Link object that a load carries so that it can be included in a socket section port.
    /// </summary>
    [UgoType(3060, Text = "ElSocketSlave", Version = 3)]
    public sealed class ElSocketSlave : AcadData, IPortSlave
    {
        public const int Version = 3;

        //--------------------------------------
        //   Конструктор класса
        //--------------------------------------

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ElSocketSlave(IAcadNet net)
            : base(net)
        {
            IsSlave = true;
            TitleName = "ElSocketSlave";
        }

        #region IPortSlave Members

        /// <summary>
        /// Возвращает имя блока соединения.
        /// </summary>
        string IPortSlave.SlaveName
        {
            // Falls back to the fixed type name while the link has no parent.
            get => ParentObject != null ? ParentObject.TitleName : "ElSocketSlave";
        }

        /// <summary>
        /// Возвращает имя соответствующего блоку соединения объекта в дереве синхронизации.
        /// </summary>
        string IPortSlave.SlaveDbName
        {
            get
            {
                // Gives an empty string when the parent is missing, does not implement IRefToDb,
                // or has no catalog reference.
                return ((IRefToDb)ParentObject)?.RefToDb != null ? ((IRefToDb)ParentObject).RefToDb.DbName : string.Empty;
            }
        }

        /// <summary>
        /// Возвращает или задает индекс иконки блока соединения.
        /// </summary>
        Enum IPortSlave.Image => ParentObject?.Image;

        /// <summary>
        /// Возвращает объект, которому принадлежит блок соединения.
        /// </summary>
        object IPortSlave.SlaveOwner => ParentObject;

        /// <summary>
        /// Socket links always show black text, whatever their state.
        /// </summary>
        CwColor IPortSlave.TextColor => CwColors.Black;

        #endregion
    }
}
