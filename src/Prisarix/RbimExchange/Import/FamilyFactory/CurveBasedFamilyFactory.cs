/*
 * Builds a line-based family from profiles. It opens a family document from the line-based
 * template and, inside one transaction, adds one sweep per usable profile along the template's
 * first reference line, each sweep with its own coloured material. It then adds a type, sets the
 * category and creates the connector's parameters. The base class saves the family and loads it
 * into the project.
 */
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RbimExchange.Import.CategoriesTools;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize;
using System.Linq;
using System;
using System.Collections.Generic;
using Prisarix.RbimExchange.Import.GraphicFactory;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Color = Prisarix.EBimSerializer.Serialize.Color;

namespace Prisarix.RbimExchange.Import.FamilyFactory
{
	public sealed class CurveBasedFamilyFactory : FamilyFactory, ICurveBasedFamilyFactory
	{
		private readonly IContourFactory _contourFactory;

		public CurveBasedFamilyFactory(IApplicationInformation applicationInformation, CategoriesProvider categoriesProvider, IContourFactory contourFactory) : base(applicationInformation, categoriesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(contourFactory, "contourFactory");
			_contourFactory = contourFactory;
		}

		public IRevitFamily CreateFamily(IRevitDocument document, IReadOnlyList<IEBimProfile> profiles, Connector connector, string name, string familyPath)
		{
			Guard.ThrowIf.Argument.IsNull(document, "document");
			Guard.ThrowIf.Argument.IsNull(profiles, "profiles");
			Guard.ThrowIf.Argument.IsNull(connector, "connector");
			Guard.ThrowIf.Argument.IsNull(name, "name");
			Guard.ThrowIf.Argument.IsNull(familyPath, "familyPath");
			// The template file is the resource name plus ".rft", placed in the application's
			// family templates directory.
			IRevitDocument doc = document.Application.NewFamilyDocument(OS.PathCombiner.Combine(ApplicationInformation.FamilyTemplatesDirectory, Resources.Strings.МетрическаяСистема_ТиповаяМодельНаОсновеЛиний + ".rft"));
			// The category is resolved against the project's built-in categories, with
			// GenericModel used when there is no match.
			RevitElementId id = CategoriesProvider.GetBuiltInCategory(connector.Category, document.Application.BuiltInCategories);
			using (ITransaction transaction = doc.CreateTransaction(Resources.Strings.СозданиеСемейства))
			{
				transaction.Start();
				IRevitElement referencePlane = doc.Filter.GetElementByCategory(document.Application.BuiltInCategories.ReferenceLines).FirstOrDefault();
				// The reference line is the sweep path, so a template without one stops the build
				// before any geometry is made.
				if (referencePlane == null)
				{
					throw new ArgumentException(Resources.Strings.ОшибкаСозданияСемействаНаОсновеЛинии);
				}
				for (int c = 0; c < profiles.Count; c++)
				{
					IEBimProfile profile = profiles[c];
					ContourData data = _contourFactory.CreateContour(profile, doc);
					// Profiles that yield no contour are skipped, but c still advances. If profile
					// 1 of "Beam" yields nothing, the materials are "Beam_0" and "Beam_2".
					if (data != null)
					{
						IRevitMaterial material = doc.Create.CreateMaterial($"{name}_{c}");
						Color color = profile.Color;
						material.SetColor(color.Red, color.Green, color.Blue);
						material.Transparency = color.Transparency;
						// The contour is swept along the reference line, with the contour lying in
						// data.Plane.
						var revitSweep = doc.FamilyItemFactory.NewSweep(doc, true, new[] { data.Contour }, new[] { referencePlane }, data.Plane);
						IRevitElementParameter materialParameter = revitSweep.GetParameter(document.Application.BuiltInParameters.MaterialId);
						// If the sweep has no material parameter, the material is still created
						// but left unassigned.
						materialParameter?.Set(material.Id);
					}
				}
				// The type, category and parameters are set after the geometry, inside the same
				// transaction.
				doc.FamilyManager.NewType(name);
				doc.OwnerFamily.FamilyCategoryId = id;
				CreateAndSetParameters(connector.Properties.ToList(), doc);
				transaction.Commit();
			}
			return SaveAndLoadFamily(doc, document, name, familyPath);
		}
	}
}
