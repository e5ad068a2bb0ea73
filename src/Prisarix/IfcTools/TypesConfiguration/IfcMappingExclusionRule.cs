/*
 * Decides whether a type is left out of IFC mapping. A type is excluded when it declares
 * IfcTypeAttribute itself; inherited ones do not count. It is also excluded when it or a base
 * carries IfcNotMappableObjectAttribute and the running application type is not in that
 * attribute's ExceptApplication list.
 */
using System;
using System.Linq;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Guard;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcMappingExclusionRule
{
    private readonly IApplicationInformation _applicationInformation;

    public IfcMappingExclusionRule(IApplicationInformation applicationInformation)
    {
        Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
        _applicationInformation = applicationInformation;
    }

    public bool IsExcluded(Type type)
    {
        Guard.ThrowIf.Argument.IsNull(type, nameof(type));

        if (type.IsDefined(typeof(IfcTypeAttribute), false))
        {
            return true;
        }

        var attribute = type.GetCustomAttribute<IfcNotMappableObjectAttribute>(true);

        return attribute != null && IsAppliedToCurrentApplication(attribute);
    }

    private bool IsAppliedToCurrentApplication(IfcNotMappableObjectAttribute attribute)
    {
        // For example, if ExceptApplication lists only application A, the type is mapped under A
        // and excluded under any other application.
        return !attribute.ExceptApplication.Contains(_applicationInformation.ApplicationType);
    }
}
