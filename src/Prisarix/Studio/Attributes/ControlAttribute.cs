/*
 * Localizable attribute, repeatable on assemblies and classes, that describes a UI control by
 * name, caption, image, ordering index and tag, plus the control type, command type and assembly
 * it relates to.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Prisarix.Studio.Attributes;

[Localizable(true)]
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true)]
public class ControlAttribute : Attribute
{
    public ControlAttribute(object name) => Name = name;
    /// <summary>
    /// Leaves Name null so derived attributes can assign it themselves.
    /// </summary>
    protected ControlAttribute() { }

    public object Name { get; set; }
    public object Caption { get; set; }
    public object Image { get; set; }
    public int Index { get; set; }
    public object Tag { get; set; }

    public Type ControlType { get; set; }
    public Type CommandType { get; set; }
    public Assembly Assembly { get; set; }
}
