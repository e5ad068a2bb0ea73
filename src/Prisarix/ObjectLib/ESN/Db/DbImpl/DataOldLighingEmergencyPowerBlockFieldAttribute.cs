using System;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Старое имя поля наличия блока аварийного питания светильника. Старое поле хранило признак
    /// наличия блока; конвертер базы переводит его в новое свойство.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldLighingEmergencyPowerBlockFieldAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldLighingEmergencyPowerBlockFieldAttribute(string oldName) : base(oldName)
        {
        }
    }
}
