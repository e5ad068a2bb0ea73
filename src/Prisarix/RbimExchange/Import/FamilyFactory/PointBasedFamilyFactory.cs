/*
 * Builds a generic-model family from graphics. The constructor scans this assembly for types
 * marked with GraphicFactoryAttribute and registers one instance of each under its declared
 * graphic type. TryCreateFamily opens a family document from the generic-model template and,
 * inside one transaction, calls each matching factory's Create by reflection, wrapping each result
 * in a direct shape of the element's category. It then sets the type, category and parameters,
 * saves the family and loads it. If a factory raises PrisarixInvalidOperationException, the result
 * is false and no family is produced.
 */
using JetBrains.Annotations;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.Exceptions;
using Prisarix.RbimExchange.Import.CategoriesTools;
using Prisarix.RbimExchange.Import.GraphicFactory;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Prisarix.RbimExchange.Import.FamilyFactory
{
	public sealed class PointBasedFamilyFactory : FamilyFactory, IPointBasedFamilyFactory
	{
		private readonly Dictionary<Type, IGraphicFactoryBase> _graphicFactories = new Dictionary<Type, IGraphicFactoryBase>();
		public PointBasedFamilyFactory(IApplicationInformation applicationInformation, CategoriesProvider categoriesProvider) : base(applicationInformation, categoriesProvider)
		{
			Type[] types = Assembly.GetAssembly(GetType()).GetTypes();
			foreach (Type type in types)
			{
				var attribute = type.GetCustomAttribute<GraphicFactoryAttribute>();
				if (attribute != null)
				{
					// Add throws if two factories declare the same graphic type. The instance is
					// null when the class does not implement IGraphicFactoryBase, and Activator
					// needs a public parameterless constructor.
					_graphicFactories.Add(attribute.Type, Activator.CreateInstance(type) as IGraphicFactoryBase);
				}
			}
		}
		public bool TryCreateFamily(IRevitDocument document, IReadOnlyList<IEBimGraphic> graphics, Element element, string name, string familyPath, out IRevitFamily family)
		{
			Guard.ThrowIf.Argument.IsNull(document, "document");
			Guard.ThrowIf.Argument.IsNull(graphics, "graphics");
			Guard.ThrowIf.Argument.IsNull(element, "element");
			Guard.ThrowIf.Argument.IsNull(name, "name");
			Guard.ThrowIf.Argument.IsNull(familyPath, "familyPath");
			IRevitDocument doc = document.Application.NewFamilyDocument(OS.PathCombiner.Combine(ApplicationInformation.FamilyTemplatesDirectory, Resources.Strings.МетрическаяСистема_ТиповаяМодель + ".rft"));
			RevitElementId id = CategoriesProvider.GetBuiltInCategory(element.Category, document.Application.BuiltInCategories);
			using (ITransaction transaction = doc.CreateTransaction(Resources.Strings.СозданиеСемейства))
			{
				transaction.Start();
				for (int i = 0; i < graphics.Count; i++)
				{
					IEBimGraphic graphic = graphics[i];
					// Only an exact runtime-type match is found. Other graphics are skipped, while
					// i still advances, so later names keep their original index.
					if (!_graphicFactories.TryGetValue(graphic.GetType(), out IGraphicFactoryBase graphicFactory))
					{
						continue;
					}
					// Create is looked up by name on the concrete factory, because its first
					// parameter is the specific graphic type.
					MethodInfo method = graphicFactory.GetType().GetMethod("Create");
					if (method == null)
					{
						throw new MissingMethodException();
					}
					try
					{
						// The third argument, such as "Column_0", is passed to the factory as the
						// material name. Any result that is not a geometry list aborts the build.
						if (!(method.Invoke(graphicFactory, new object[] { graphic, doc, $"{name}_{i}" }) is IReadOnlyList<IGeometryObject> geometryObjects))
						{
							throw new Exception("geometryObjects");
						}
						// Each graphic becomes its own direct shape element in the resolved
						// category.
						var shape = doc.GeometryFactory.DirectShapeFactory.CreateElement(doc, id);
						shape.SetShape(geometryObjects);
					}
					catch (TargetInvocationException exception)
					{
						// A PrisarixInvalidOperationException raised inside a factory abandons the
						// whole family: its changes are rolled back, its document is closed unsaved
						// and false is returned. Any other failure is rethrown.
						if (exception.InnerException is PrisarixInvalidOperationException)
						{
							family = null;
							transaction.Rollback();
							doc.Close(false);
							return false;
						}
						throw;
					}
				}
				doc.FamilyManager.NewType(name);
				doc.OwnerFamily.FamilyCategoryId = id;
				CreateAndSetParameters(element.Properties.ToList(), doc);
				transaction.Commit();
			}
			// Saving and loading happen only after the transaction commits with every graphic
			// processed.
			family = SaveAndLoadFamily(doc, document, name, familyPath);
			return true;
		}
	}
}
