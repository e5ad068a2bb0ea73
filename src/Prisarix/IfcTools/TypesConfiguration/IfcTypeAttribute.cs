/*
 * Names the type an annotated class delegates to. IfcMappingExclusionRule excludes any type that
 * declares it.
 */
using System;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

public sealed class IfcTypeAttribute : Attribute
{
    public Type DelegateType { get; }

    public IfcTypeAttribute(Type delegateType)
    {
        DelegateType = delegateType;
        Guard.ThrowIf.Argument.IsNull(delegateType, nameof(delegateType));
    }
}
