/*
 * Contract for extraction settings: the spatial kind and graphics flag are mutable, while both
 * category lists are computed for the Revit document passed in.
 */
using Prisarix.RBim.RPlatform.General;
using System.Collections.Generic;

namespace Prisarix.RBim.ProjectSettings.ExtractModelSetting.Interfaces
{
    public interface IExtractModelSettings
    {
        SpatialElementType SpatialElementType { get; set; }
        bool IncludeGraphicElements { get; set; }
        IReadOnlyCollection<string> GetSpatialElementTypes();
        IReadOnlyList<RevitElementId> GetCategories(IRevitDocument document);
        IReadOnlyList<RevitElementId> GetExcludingFamilyInstanceCategories(IRevitDocument document);
    }
}
