/*
 * Parameter marker naming an attribute type. The value is stored as given, including null.
 */
using System;

namespace Prisarix.Platform.Platform
{
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class DependencyAttributeFilterAttribute : Attribute
    {
        public Type AttributeType { get; }

        public DependencyAttributeFilterAttribute(Type attributeType)
        {
            AttributeType = attributeType;
        }
    }
}
