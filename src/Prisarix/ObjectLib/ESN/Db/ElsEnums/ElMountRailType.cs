using System;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.ElsEnums
{
    /// <summary>
    /// Типы монтажной рейки, на которую может устанавливаться аппарат. Набор флагов: аппарат может
    /// подходить к нескольким рейкам. Старое значение-индекс n переводится в флаг 2^(n-1).
    /// </summary>
    [Flags]
    [EnumAttribute(ElMountRailType.SIZE_27X15, "27х15")]
    public enum ElMountRailType
    {
        /// <summary>
        /// Рейка 27х15 (первый индекс старого поля)
        /// </summary>
        SIZE_27X15 = 1
    }
}
