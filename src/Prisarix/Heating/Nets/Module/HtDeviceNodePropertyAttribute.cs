/*
 * Declares an empty marker attribute for properties and classes, carrying no data.
 */
using System;

namespace Prisarix.Heating.Nets.Module;

/// <summary>
/// AllowMultiple keeps its default of false, so each target holds it once.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
public sealed class HtDeviceNodePropertyAttribute : Attribute
{

}
