using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="RevitElementId"/> 
    /// </summary>
    static class RevitElementIdExtensions
    {
        /// <summary>
        /// Конвертировать в <see cref="Autodesk.Revit.DB.ElementId" />
        /// </summary>
        public static Autodesk.Revit.DB.ElementId ToRevitId(this RevitElementId id)
        {
            // The id is wrapped as is, with no check that it exists in any document.
            return new Autodesk.Revit.DB.ElementId(id.Id);
        }

        /// <summary>
        /// Конвертировать в <see cref="Autodesk.Revit.DB.BuiltInCategory" />
        /// </summary>
        public static Autodesk.Revit.DB.BuiltInCategory ToBuildInCategory(this RevitElementId id)
        {
            // The same integer can be read as a category or as a parameter; which one is meant
            // depends on where the id came from, and nothing checks it.
            return (Autodesk.Revit.DB.BuiltInCategory)id.Id;
        }

        /// <summary>
        /// Конвертировать в <see cref="Autodesk.Revit.DB.BuiltInParameter" />
        /// </summary>
        public static Autodesk.Revit.DB.BuiltInParameter ToBuildInParameter(this RevitElementId id)
        {
            return (Autodesk.Revit.DB.BuiltInParameter)id.Id;
        }
    }
}
