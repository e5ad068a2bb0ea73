using System;

namespace Eldeza.Interceptors;

/// <summary>
/// Marks a proxy class generated to intercept the calls to a component. Type scans pass over the
/// classes that carry it, so only the intercepted component itself is found.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class InterceptorProxyClassAttribute : Attribute
{
}
