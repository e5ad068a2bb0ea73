/*
 * Marks a property for copying; it carries no data and may appear once per property.
 */
using System;

namespace Prisarix.Acad;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public class AcadCopyAttribute : Attribute
{
}
