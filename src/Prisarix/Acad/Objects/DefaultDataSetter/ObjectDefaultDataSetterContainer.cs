using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        // Each setter's typed setups, found once: the type it sets up and its SetupObject.
        private readonly List<(IDefaultDataSetter Setter, Type Target, MethodInfo Setup)> _setups;

        public ObjectDefaultDataSetterContainer(IReadOnlyCollection<IDefaultDataSetter> setters)
        {
            Guard.ThrowIf.Argument.IsNull(setters, nameof(setters));
            _setups = setters
                .SelectMany(setter => setter.GetType().GetInterfaces()
                    .Where(face => face.IsGenericType && face.GetGenericTypeDefinition() == typeof(IDefaultDataSetterT<>))
                    .Select(face => (setter, face.GetGenericArguments()[0], face.GetMethod(nameof(IDefaultDataSetterT<object>.SetupObject)))))
                .ToList();
        }

        public void SetDefaultDataToObject(IAcadObject obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
            foreach (var (setter, target, setup) in _setups)
            {
                if (target.IsInstanceOfType(obj))
                {
                    setup.Invoke(setter, new object[] { obj });
                }
            }
        }
    }
}
