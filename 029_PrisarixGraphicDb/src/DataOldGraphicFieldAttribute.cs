using System;
using Prisarix.Data;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Old name of the field that held the bytes of a graphic before it was stored under its current
/// field name.
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class DataOldGraphicFieldAttribute : DataOldFieldNameAttributeBase
{
    public DataOldGraphicFieldAttribute(string oldName) : base(oldName)
    {
    }
}
