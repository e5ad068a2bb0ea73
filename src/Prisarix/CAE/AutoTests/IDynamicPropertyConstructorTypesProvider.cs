/*
 * Given a reflected property, returns a read-only list of constructor parameter types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.CAE.AutoTests
{
    public interface IDynamicPropertyConstructorTypesProvider
    {
        IReadOnlyList<Type> GetConstructorParameters(PropertyInfo curProperty);
    }

}
