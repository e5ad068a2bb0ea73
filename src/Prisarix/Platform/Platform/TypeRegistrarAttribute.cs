using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Class)]
    // ReSharper disable once UnusedType.Global
    public abstract class TypeRegistrarAttribute : Attribute
    {
        public bool AutoActivate { get; set; }

        /// <summary>
        /// Регистрация в качестве синглтона
        /// </summary>
        public bool Singletone { get; set; } = true;
    }
}
