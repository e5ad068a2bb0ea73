using System;
using Prisarix.Data;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Старое имя поля расцепителей автомата. Старое поле хранило тип расцепителя одной строкой;
    /// конвертер базы переводит его в флаги нового свойства.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldAutomatFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldAutomatFieldNameAttribute(string oldName) : base(oldName)
        {
        }
    }

    /// <summary>
    /// Старое имя поля типа расцепителя автомата.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldAutomatTypeFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldAutomatTypeFieldNameAttribute(string oldName) : base(oldName)
        {
        }
    }

    /// <summary>
    /// Старое имя поля времени отключения автомата.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldAutomatUnlinkTimeFieldNameAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldAutomatUnlinkTimeFieldNameAttribute(string oldName) : base(oldName)
        {
        }
    }

    /// <summary>
    /// Старое имя поля коммутационных характеристик автомата (токи уставок, кратности, время),
    /// из которого конвертер строит шкалы новых свойств.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldCommutationDataFieldAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldCommutationDataFieldAttribute(string oldName) : base(oldName)
        {
        }
    }

    /// <summary>
    /// Старое поле, которое при конвертации коммутационных характеристик только удаляется: его
    /// значение уже учтено полем <see cref="DataOldCommutationDataFieldAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DataOldCommutationDataFakeFieldAttribute : DataOldFieldNameAttributeBase
    {
        public DataOldCommutationDataFakeFieldAttribute(string oldName) : base(oldName)
        {
        }
    }
}
