using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools;

/// <summary>
/// Pairs an IfcSystem with a single IfcRelAssignsToGroup whose RelatingGroup is that system.
/// AddElement and AddSystem both append to that relation's RelatedObjects, so a nested system
/// becomes a member of its parent's group. Create returns null when either instance cannot be made.
/// </summary>
internal sealed class IfcSystemDecorator
{
    private readonly IIfcSystem _ifcSystem;
    private readonly IIfcRelAssignsToGroup _relAssignsToGroup;

    private IfcSystemDecorator(IIfcSystem ifcSystem, IIfcRelAssignsToGroup relAssignsToGroup)
    {
        _ifcSystem = ifcSystem;
        _relAssignsToGroup = relAssignsToGroup;
    }

    public static IfcSystemDecorator Create(IIfcModelDecorator model, string name)
    {
        var ifcSystem = CreateSystem(model, name);
        var relAssignsToGroup = CreateRelation(model, ifcSystem);

        return ifcSystem != null && relAssignsToGroup != null
            ? new IfcSystemDecorator(ifcSystem, relAssignsToGroup)
            : null;
    }

    private static IIfcSystem CreateSystem(IIfcModelDecorator model, string name)
    {
        // Name and ObjectType both get the given name. OwnerHistory is dereferenced directly, so
        // the factory must supply one.
        var system = model.InstanceFactory.System(x => { });
        system.Name = name;
        system.ObjectType = name;
        system.OwnerHistory.OwningUser = model.DefaultOwningUser;
        system.OwnerHistory.OwningApplication = model.DefaultOwningApplication;
        return system;
    }

    private static IIfcRelAssignsToGroup CreateRelation(IIfcModelDecorator model, IIfcGroup group)
    {
        return model.InstanceFactory.RelAssignsToGroup(rel => rel.RelatingGroup = group);
    }

    public void AddElement(IIfcProduct ifcObj)
    {
        _relAssignsToGroup.RelatedObjects.Add(ifcObj);
    }

    public void AddSystem(IfcSystemDecorator system)
    {
        _relAssignsToGroup.RelatedObjects.Add(system._ifcSystem);
    }
}
