/*
 * Handle to one open model or family document. Elements are looked up by RevitElementId or by the
 * UniqueId string, with typed getters for families, symbols, instances, views, materials and
 * groups. New elements come through Create and FamilyCreate, queries go through Filter, and
 * CreateTransaction returns a named ITransaction. IsProject and IsFamilyDocument tell which kind
 * of document it is.
 */
using System;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitDocument: IEquatable<IRevitDocument>
    {
        IRevitApplication Application { get; }
        IRevitProjectInfo ProjectInformation { get; }
        IRevitFamilyItemFactory FamilyItemFactory { get; }
        ITransaction CreateTransaction(string name);
        void Save();
        /// <summary>
        /// Omitting the argument passes false, so a plain Close() call does not ask for a save.
        /// </summary>
        void Close(bool save = false);
        void Regenerate();

        IRevitView ActiveView { get; }
        IEnumerable<IRevitView> Views{ get; }
        ISpace GetSpaceAtPoint(Position3D globalPoint);

        void Delete(RevitElementId id);
        bool IsElementExist(RevitElementId id);

        /// <summary>
        /// Two lookups returning the same kind of result: by RevitElementId, or by the string that
        /// IRevitElement.UniqueId returns.
        /// </summary>
        IRevitElement GetElement(RevitElementId id);
        IRevitElement GetElement(string uniqueId);
        /// <summary>
        /// The argument is a sequence of RevitElementId values; IRevitFilter declares the same
        /// signature.
        /// </summary>
        IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories);

        IRevitFamilySymbol GetFamilySymbol(RevitElementId id);
        IEnumerable<IRevitFamilySymbol> GetAllFamilySymbols(string name);
        IRevitFamilySymbol GetFamilySymbol(string name);
        IRevitFamily GetFamily(RevitElementId id);
        IRevitFamily GetFamily(string name);
        bool IsFamilyInstance(RevitElementId id);
        IRevitFamilyInstance GetFamilyInstance(RevitElementId id);
        INestedFamilyTypeReference GetNestedReference(RevitElementId id);

        IRevitView GetView(RevitElementId id);

        IRevitDocumentCreation Create { get; }
        IRevitDocumentFamilyCreation FamilyCreate { get; }
        IRevitFilter Filter { get; }

        IElementTransformUtils TransformUtils { get; }
        IGeometryFactory GeometryFactory { get; }

        bool IsProject { get; }
        bool IsFamilyDocument { get; }
        bool IsModifiable { get; }

        IEnumerable<IRevitViewSchedule> ViewSchedules { get; }

        void RemoveParameter(IRevitDefinition definition);

        /// <summary>
        /// Three loaders take a family file path and the fourth, LoadFamily(IRevitDocument), takes
        /// a destination document instead; each returns an IRevitFamily.
        /// </summary>
        IRevitFamily LoadFamilyWithoutTransaction(string familyPath);
        IRevitFamily LoadFamily(string familyPath);
        IRevitFamily ReloadFamilyWithoutTransaction(string familyPath);
        IRevitFamily LoadFamily(IRevitDocument destinationDocument);
        string Path { get; }
        string Title { get; }
        IRevitUnits GetUnits();
        IAnalysisDisplayStyle CreateAnalysisDisplayStyle(string name, IAnalysisDisplaySettings markersAndTextSettings, IAnalysisDisplayColorSettings colorSettings, IAnalysisDisplayLegendSettings legendSettings );
        IRevitFamilyManager FamilyManager { get; }
        IRevitFamily OwnerFamily  { get;  }
        IAreaVolumeSettings GetAreaVolumeSettings();
        /// <summary>
        /// Create.CreateSaveAsOptions returns an ISaveAsOptions of the type this takes, with its
        /// OverwriteExistingFile flag.
        /// </summary>
        void SaveAs(string filePath, ISaveAsOptions saveAsOptions);
        IRevitMaterial GetMaterial(RevitElementId id);
        IRevitGroup GetGroup(RevitElementId id);
    }
}
