using System;

namespace Prisarix.Graphic.Services;

/// <summary>
/// Marks a class as a stateless service: it keeps nothing between calls, so one instance may serve
/// every caller.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
public sealed class ServiceAttribute : Attribute
{
}
