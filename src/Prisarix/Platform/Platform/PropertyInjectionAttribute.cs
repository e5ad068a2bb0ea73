using System;

namespace Prisarix.Platform.Platform
{
    /// <summary>
    /// Атрибут помечает свойство на реализующем классе, которое будет инициализевано контейнером при вызове метода Register
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyInjectionAttribute : Attribute
    {
    }
}
