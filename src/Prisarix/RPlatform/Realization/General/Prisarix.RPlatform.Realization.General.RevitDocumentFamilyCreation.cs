/*
 * Places face-hosted family instances through a document's family-creation API (FamilyCreate)
 * rather than its project-creation API. It keeps the Revit document given at construction, casts
 * the reference and symbol interfaces to their concrete types, and wraps the new instance.
 */
using Prisarix.Common.Guard;
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Autodesk.Revit.DB.Structure;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
	internal sealed class RevitDocumentFamilyCreation : IRevitDocumentFamilyCreation
	{
		#region Properties

		private Autodesk.Revit.DB.Document Document { get; }

		#endregion

		#region Constructors

		public RevitDocumentFamilyCreation(Autodesk.Revit.DB.Document document)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));

			Document = document;
		}

		#endregion

		#region Implementation of IRevitDocumentFamilyCreation


		public IRevitFamilyInstance NewFamilyInstance(IElementReference face, Point3D location, Vector3D referenceDirection,
			IRevitFamilySymbol symbol)
		{
			Guard.ThrowIf.Argument.IsNull(face, nameof(face));
			Guard.ThrowIf.Argument.IsNull(symbol, nameof(symbol));

			// Location and direction are converted to Revit points, the face is passed as the
			// concrete ElementReference's Reference, and the symbol is unwrapped to its
			// FamilySymbol.
			return new RevitFamilyInstance(
				Document.FamilyCreate.NewFamilyInstance(
					((ElementReference) face).Reference,
					location.ToXyz(),
					referenceDirection.ToXyz(),
					((RevitFamilySymbol) symbol).FamilySymbol));
		}

		#endregion
	}
}
