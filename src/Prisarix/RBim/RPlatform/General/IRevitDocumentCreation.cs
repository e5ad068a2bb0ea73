/*
 * Factory for new elements in a document, mostly family instances placed from a family symbol. The
 * NewFamilyInstance overloads differ in how the placement is given. It can be a face reference
 * with a point and a reference direction, a bare point, a point in a view, or a line or curve. It
 * can also be a point or a curve with a level. Four of the overloads add a RevitStructuralType.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.ValueObjects.Common;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitDocumentCreation
    {
        IRevitFamilyInstance NewFamilyInstance(IElementReference face, Position3D location, Vector3D referenceDirection, IRevitFamilySymbol symbol);
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol);
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitView view);

        IRevitFamilyInstance NewFamilyInstance(IElementReference elementReference, ILine line, IRevitFamilySymbol symbol, RevitStructuralType structuralType);
        IRevitViewDrafting CreateViewDrafting();
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, RevitStructuralType structuralType);
        IRevitFamilyInstance NewFamilyInstance(ILine line, IRevitFamilySymbol symbol, IRevitView view);
        IRevitFamilyInstance NewFamilyInstance(ICurve curve, IRevitFamilySymbol symbol, IRevitLevel revitLevel, RevitStructuralType structuralType);
        IRevitFamilyInstance NewFamilyInstance(Position3D location, IRevitFamilySymbol symbol, IRevitLevel revitLevel, RevitStructuralType structuralType);
        IRevitMaterial CreateMaterial(string name);
        /// <summary>
        /// Returns the options object that IRevitDocument.SaveAs takes.
        /// </summary>
        ISaveAsOptions CreateSaveAsOptions();

         IRevitLevel CreateLevel(Distance elevation);
         IRevitReferencePlane CreateReferencePlaneByThreePoints(Position3D position1, Position3D position2, Position3D position3, IRevitView view);

        /// <summary>
        /// The returned IRevitGroup lists its member ids through GetMemberIds and also offers
        /// UngroupMembers.
        /// </summary>
        IRevitGroup CreateGroup(IEnumerable<RevitElementId> elementIds);
    }
}
