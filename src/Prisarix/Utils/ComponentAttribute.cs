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
        public ComponentAttribute()
        {
        }

        /// <summary>
        /// Registers the class, naming the service interface it is meant for.
        /// </summary>
        public ComponentAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        /// <summary>
        /// Registers the class as a singleton, or as a new instance per resolve when false.
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public ComponentAttribute(bool Singleton)
        {
            Singletone = Singleton;
        }

        /// <summary>
        /// The service interface named at the class, or null when the class is registered under all its interfaces.
        /// </summary>
        public Type ServiceType { get; private set; }

        /// <summary>
        /// The service interface named at the class (the same as <see cref="ServiceType"/>).
        /// </summary>
        public Type Interface
        {
            get => ServiceType;
            set => ServiceType = value;
        }

        /// <summary>
        /// How long a resolved instance lives; the same switch as <see cref="TypeRegistrarAttribute.Singletone"/>.
        /// </summary>
        public LifeTime Lifetime
        {
            get => Singletone ? LifeTime.Singleton : LifeTime.PerCall;
            set => Singletone = value == LifeTime.Singleton;
        }
    }
}
