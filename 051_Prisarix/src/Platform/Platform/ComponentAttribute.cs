using System;
using Prisarix.Platform.Platform;

namespace Prisarix.Utils
{
    /// <summary>
    /// Атрибут для регистрации компонента в контейнере
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentAttribute : TypeRegistrarAttribute
    {
    }
}
