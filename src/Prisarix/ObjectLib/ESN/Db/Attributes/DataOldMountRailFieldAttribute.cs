using System;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ESN.Db.Attributes
{
    /// <summary>
    /// Атрибут, определяющий старое имя поля типа монтажной рейки. Старое поле хранило индекс
    /// рейки; конвертер базы переводит его в набор флагов нового свойства.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldMountRailFieldAttribute : DataOldFieldNameAttributeBase
    {
        /// <summary>
        /// The old name is kept in OldName by the base class.
        /// </summary>
        public DataOldMountRailFieldAttribute(string oldName) : base(oldName)
        {
        }
    }
}
