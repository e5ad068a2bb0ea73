using System;
using Prisarix.Studio;

namespace Prisarix.Kit.Reflection
{
    /// <summary>
    /// Объявляет класс дополнением объектов типа <see cref="OriginalType"/>, которое действует
    /// в приложении <see cref="Application"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ObjectExtensionAttribute : Attribute
    {
        /// <param name="originalType">Тип дополняемых объектов.</param>
        /// <param name="application">Приложение, в котором действует дополнение.</param>
        public ObjectExtensionAttribute(Type originalType, ApplicationTypeEnum application)
        {
            OriginalType = originalType;
            Application = application;
        }

        /// <summary>
        /// Тип дополняемых объектов.
        /// </summary>
        public Type OriginalType { get; }

        /// <summary>
        /// Приложение, в котором действует дополнение.
        /// </summary>
        public ApplicationTypeEnum Application { get; }
    }
}
