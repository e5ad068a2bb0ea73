/*
 * Assembles an ImportService by reading the XML tables directory and Revit version from the
 * injected application information, building one category provider shared by the point-based and
 * curve-based family factories, and passing those factories, an element creator and a connector
 * creator to the service.
 */
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RbimExchange.Import.CategoriesTools;
using Prisarix.RbimExchange.Import.FamilyFactory;
using Prisarix.RbimExchange.Import.GraphicFactory;
using static Prisarix.OS;
using Prisarix;

namespace Prisarix.RbimExchange.Import
{
    /// <summary>
    /// Builds an ImportService from the application's XML tables and Revit version.
    /// </summary>
    public sealed class ImportServiceFactory
    {
        /// <summary>
        /// Joined to the XML tables directory in Create to locate the category table.
        /// </summary>
        const string CategoriesFileName = "Categories.xml";

        private readonly IApplicationInformation _applicationInformation;

        public ImportServiceFactory(IApplicationInformation applicationInformation)
        {
            // Rejects null up front, so Create can read its properties without further checks.
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));

            _applicationInformation = applicationInformation;
        }

        /// <summary>
        /// Each call builds a fresh object graph; nothing is cached between calls.
        /// </summary>
        public ImportService Create()
        {
            var xmlTablesDirectory = _applicationInformation.XmlTablesDirectory;

            // Categories.xml is read from the application's XML tables directory; both family
            // factories use this one provider.
            var categoryProvider =
                new CategoriesProvider(
                    new CategoryXmlSerializer(PathCombiner.Combine(xmlTablesDirectory, CategoriesFileName)));

            var contourFactory = new ContourFactory();
            var pointBasedFamilyFactory = new PointBasedFamilyFactory(_applicationInformation, categoryProvider);
            // Only the curve-based factory receives the contour factory.
            var curveBasedFamilyFactory = new CurveBasedFamilyFactory(_applicationInformation, categoryProvider, contourFactory);
            var elementCreator = new ElementCreator();
            var connectorCreator = new ConnectorCreator();

            return new ImportService(elementCreator, connectorCreator,
                                     pointBasedFamilyFactory, curveBasedFamilyFactory,
                                     _applicationInformation.RevitVersion);
        }
    }

}
