/*
 * Repeatable assembly-level control attribute that declares a bar by its name object.
 */
using System;

namespace Prisarix.Studio.Attributes;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public class BarAttribute : ControlAttribute
{
    public BarAttribute(object name) => Name = name;
}
