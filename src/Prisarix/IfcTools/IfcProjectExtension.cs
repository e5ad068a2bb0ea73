/*
 * Lets schema-neutral IIfcProject code reach the model context and add buildings and sites. Each
 * method tests whether the project is the Ifc4 or the Ifc2x3 project class and calls that class's
 * own member. Any other project type raises an Exception.
 */
using System;
using Xbim.Ifc4.Interfaces;
using IfcProject = Xbim.Ifc4.Kernel.IfcProject;
using Ifc2x3Project = Xbim.Ifc2x3.Kernel.IfcProject;
using Ifc4Building = Xbim.Ifc4.ProductExtension.IfcBuilding;
using Ifc2x3Building = Xbim.Ifc2x3.ProductExtension.IfcBuilding;
using Ifc4Site = Xbim.Ifc4.ProductExtension.IfcSite;
using Ifc2x3Site = Xbim.Ifc2x3.ProductExtension.IfcSite;

namespace Prisarix.IfcTools;

internal static class IfcProjectExtension
{
    /// <summary>
    /// Обеспечивает кроссверсионную совместимость с IfcProject
    /// </summary>         
    public static IIfcRepresentationContext GetContext(this IIfcProject project)
    {
        if (project is IfcProject ifc4Project)
            return ifc4Project.ModelContext;
        if (project is Ifc2x3Project ifc2x3Project)
            return ifc2x3Project.ModelContext;
        throw new Exception("Invalid IfcProject project format");
    }

    public static void AddBuilding(this IIfcProject project, IIfcBuilding building)
    {
        // The building is cast with as to the class of the project's schema, so it must come from
        // the same schema as the project; sites below follow the same rule.
        if (project is IfcProject ifc4Project)
            ifc4Project.AddBuilding(building as Ifc4Building);
        else if(project is Ifc2x3Project ifc2x3Project)
            ifc2x3Project.AddBuilding(building as Ifc2x3Building);
        else 
            throw new Exception("Invalid IfcProject project format"); 
    }

    public static void AddSite(this IIfcProject project, IIfcSite site)
    {
        if (project is IfcProject ifc4Project)
            ifc4Project.AddSite(site as Ifc4Site);
        else if(project is Ifc2x3Project ifc2x3Project)
            ifc2x3Project.AddSite(site as Ifc2x3Site); 
        else 
            throw new Exception("Invalid IfcProject project format"); 
    }
}
