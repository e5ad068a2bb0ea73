/*
 * Attribute, repeatable on a class, that ties a context menu provider to a model type.
 */
using System;

namespace Prisarix.Et
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class EtModelContextMenuProviderAttribute : Attribute
    {
        private readonly Type _supportedType;

        public EtModelContextMenuProviderAttribute(Type supportedType)
        {
            _supportedType = supportedType;
        }

        public bool IsSupport(object obj)
        {
            // Matches the exact runtime type only, so instances of subclasses of the supported
            // type do not match; a null obj throws.
            return obj.GetType() == _supportedType;
        }
    }
}
