/*
 * Immutable description of one container registration: the type, its registration flags and an
 * optional factory. When the factory is null, Container registers the type by reflection instead
 * of calling it.
 */
using System;
using Guard;

namespace Prisarix.Platform.Platform
{
    public sealed class Registration : IRegistration
    {
        public Registration(Type type, RegistrationType registrationType, Func<object> createAction = null)
        {
            ThrowIf.Argument.IsNull(type, nameof(type));
            Type = type;
            RegistrationType = registrationType;
            CreateAction = createAction;
        }

        public Type Type { get; }

        public RegistrationType RegistrationType { get; }

        public Func<object> CreateAction { get; }
    }
}
