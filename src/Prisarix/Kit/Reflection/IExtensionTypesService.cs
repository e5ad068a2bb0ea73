/*
 * Declares a registry of extension types. It installs a type and lists the extension types for an
 * original type. It fetches one or all extension values of an object and tests whether an object
 * is an extension.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Kit.Reflection
{
    public interface IExtensionTypesService
    {
        List<Type> GetExtensionTypes(Type original);
        IEnumerable<object> GetExtensionValues(object o);

        void InstallExtensionType(Type extension);

        object GetExtensionValue(object o, Type extensionType);
        
        bool IsExtension(object obj);
    }
}
