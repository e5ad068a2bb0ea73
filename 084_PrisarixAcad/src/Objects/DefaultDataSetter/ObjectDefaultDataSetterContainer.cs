using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects.DefaultDataSetter
{
    /// <summary>
    /// Gives an object created or classified in the drawing its default data: every registered
    /// <see cref="IDefaultDataSetterT{T}"/> whose type the object is sets up its properties, in the order the
    /// setters are registered.
    /// </summary>
    [Component]
    public sealed class ObjectDefaultDataSetterContainer : IObjectDefaultDataSetterContainer
    {
        private readonly IReadOnlyCollection<IDefaultDataSetter> _setters;

        public ObjectDefaultDataSetterContainer(IReadOnlyCollection<IDefaultDataSetter> setters)
        {
            Guard.ThrowIf.Argument.IsNull(setters, nameof(setters));
            _setters = setters;
        }

        public void SetDefaultDataToObject(IAcadObject obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            foreach (var setter in _setters)
            {
                foreach (var setup in setter.GetType().GetInterfaces()
                             .Where(face => face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IDefaultDataSetterT<>)
                                            && face.GetGenericArguments()[0].IsInstanceOfType(obj)))
                {
                    setup.GetMethod(nameof(IDefaultDataSetterT<object>.SetupObject)).Invoke(setter, new object[] { obj });
                }
            }
        }
    }
}
