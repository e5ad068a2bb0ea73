using System;

namespace Prisarix.Platform.Platform
{
    /// <summary>
    /// Атрибут для регистрации компонента в контейнере
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentAttribute : TypeRegistrarAttribute
    {
    }
}
