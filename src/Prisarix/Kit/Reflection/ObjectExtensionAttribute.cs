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
            Applications = new[] { application };
        }

        /// <param name="originalType">Тип дополняемых объектов.</param>
        /// <param name="applications">Приложения, в которых действует дополнение; первое из них — <see cref="Application"/>.</param>
        public ObjectExtensionAttribute(Type originalType, params ApplicationTypeEnum[] applications)
        {
            OriginalType = originalType;
            Applications = applications ?? new ApplicationTypeEnum[0];
            Application = Applications.Length > 0 ? Applications[0] : default;
        }

        /// <summary>
        /// Тип дополняемых объектов.
        /// </summary>
        public Type OriginalType { get; }

        /// <summary>
        /// Приложение, в котором действует дополнение.
        /// </summary>
        public ApplicationTypeEnum Application { get; }

        /// <summary>
        /// Все приложения, в которых действует дополнение.
        /// </summary>
        public ApplicationTypeEnum[] Applications { get; }
    }
}
