/*
 * Selects the Prisarix snapshot types that can provide building model objects and carry a
 * UgoTypeAttribute whose text localizes to something non-empty. The filters run in order:
 * interface assignability, then the attribute, then localization.
 */
namespace Prisarix.IfcTools.TypesConfiguration.Collectors
{
using System;
using System.Linq;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.IfcTools.TypesConfiguration.Providers;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
    [Component]
    internal sealed class PrisarixIfcTypesCollector
{
    private readonly PrisarixTypesSnapshot _snapshot;
    public PrisarixIfcTypesCollector(PrisarixTypesSnapshot snapshot)
    {
        Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));
        _snapshot = snapshot;
    }
    public ConstantList<Type> Collect()
    {
        var prisarixIfcTypes = ConstantList.CreateBuilder<Type>();
        foreach (var type in _snapshot.Types)
        {
            if (!typeof(IBuildingModelObjectProvider).IsAssignableFrom(type))
            {
                continue;
            }

            // Only the first UgoTypeAttribute declared directly on the type is used.
            if (type.GetCustomAttributes(typeof(UgoTypeAttribute), false).FirstOrDefault() is not UgoTypeAttribute attribute)
            {
                continue;
            }

            // Types whose attribute text localizes to null or empty are dropped, so the current
            // localization can change the result.
            if (!string.IsNullOrEmpty(LocalizationManager.Localize(attribute.Text)))
            {
                prisarixIfcTypes.Add(type);
            }
        }

        return prisarixIfcTypes.MoveToConstant();
    }
}
}
