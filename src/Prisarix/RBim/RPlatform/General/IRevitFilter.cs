/*
 * Query surface of a document: family instances, symbols, families, rooms, spaces, levels, and
 * elements by category, schema or view. FilteredElements<T> is the generic path. It takes an
 * ITypedRevitElementFactory<T>, whose IsSuitable and Create methods test an element and wrap it as
 * T.
 */
using System;
using System.Collections.Generic;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RBim.RPlatform.Types.Architecture;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFilter
    {
        IEnumerable<T> FilteredElements<T>(ITypedRevitElementFactory<T> factory) where T: ITypedRevitElement;
        IEnumerable<IRevitFamilyInstance> FamilyInstances();

        IEnumerable<IRevitFamilyInstance> FamilyInstances(IRevitFamilySymbol familySymbol);

        IEnumerable<IRevitFamilyInstance> FamilyInstances(RevitElementId categoryId);

        IEnumerable<IRevitFamilySymbol> FamilySymbols();

        IEnumerable<IRevitFamily> Families();

        IRevitElementType GetElementType(string familyName);

        /// <summary>
        /// Takes the Guid as a string, unlike GetElementsWithExtensibleData, which takes a Guid.
        /// </summary>
        IRevitSharedParameterElement GetSharedParameterByGuid(string guid);
        IEnumerable<IRevitElement> GetElementByCategory(RevitElementId categoryId);

        IEnumerable<IRevitFamilyInstance> GetViewElements(IRevitView view);

        IEnumerable<IRevitElement> GetElementsWithExtensibleData(Guid schemaId);

        IEnumerable<IRoom> Rooms();
        IEnumerable<ISpace> Spaces();

        IEnumerable<IRevitLevel> Levels();

        IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories);
    }
}
