/*
 * Answers element queries against one Revit Document by building a new FilteredElementCollector on
 * each call, narrowing it with Revit filters and LINQ, and wrapping each Revit element in a
 * project wrapper type. The document given to the constructor is the only state, and every query
 * shares it. Many results are lazy LINQ sequences, so filtering and wrapping happen when the
 * caller enumerates. Methods that call ToElements build the Revit element list at call time.
 * GetSharedParameterByGuid and GetElementType return a single result at once.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Types.Architecture;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.Types.Architecture;
using Prisarix.RPlatform.Realization.Types.Mechanical;

namespace Prisarix.RPlatform.Realization.General
{
	#region Using Directives

	

	#endregion

	/// <summary>
	/// Фильтрация элементов в модели Revit
	/// </summary>
	internal sealed class RevitFilter: IRevitFilter
	{
		#region Нested Fields

		/// <summary>
		/// Document that every collector in this class is built over; it is set once in the
		/// constructor and cannot be null afterwards.
		/// </summary>
		private readonly Document _document;

		#endregion

		#region Constructors 

		/// <summary>
		/// Initializes a new instance of the <see cref="RevitFilter"/> class
		/// </summary>
		/// <param name="document">Корень модели Revit, содержащий данные о проекте</param>
		public RevitFilter(Document document)
		{
			// Rejecting null here means no query method needs its own document check.
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));

			_document = document;
		}

		#endregion

		#region IFilter Members

		/// <summary>
		/// Every non-type element is wrapped as a RevitElement, factory.IsSuitable decides which
		/// ones pass, and factory.Create turns each passing wrapper into T, so the factory alone
		/// decides the result set.
		/// </summary>
		public IEnumerable<T> FilteredElements<T>(ITypedRevitElementFactory<T> factory) where T : ITypedRevitElement
		{
			return
				new FilteredElementCollector(_document).WhereElementIsNotElementType()
														   .Select(fi => new RevitElement(fi))
														   .Where(factory.IsSuitable)
														   .Select(factory.Create);
		}

		/// <summary>
		/// The collector only drops element types, so OfType then keeps just FamilyInstance objects
		/// among all remaining elements.
		/// </summary>
		public IEnumerable<IRevitFamilyInstance> FamilyInstances()
		{
			return
				new FilteredElementCollector(_document).WhereElementIsNotElementType()
													   .OfType<FamilyInstance>()
													   .Select(fi => new RevitFamilyInstance(fi));
		}

		public IEnumerable<IRevitFamilyInstance> FamilyInstances(IRevitFamilySymbol familySymbol)
		{
			Guard.ThrowIf.Argument.IsNull(familySymbol, nameof(familySymbol));

			FilteredElementCollector collector =
				new FilteredElementCollector(_document).WhereElementIsNotElementType();
			// WherePasses adds the filter to this collector itself, so the returned value can be
			// ignored; the filter keeps instances of the given symbol only.
			collector.WherePasses(new FamilyInstanceFilter(_document, familySymbol.Id.ToRevitId()));

			return collector.OfType<FamilyInstance>().Select(fi => new RevitFamilyInstance(fi));
		}

		/// <summary>
		/// Instances of one category; elements of that category that are not FamilyInstance objects
		/// are dropped by OfType.
		/// </summary>
		public IEnumerable<IRevitFamilyInstance> FamilyInstances(RevitElementId categoryId)
		{
			Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));

			FilteredElementCollector collector =
				new FilteredElementCollector(_document).WhereElementIsNotElementType();
			collector.OfCategoryId(categoryId.ToRevitId());

			return collector.OfType<FamilyInstance>().Select(fi => new RevitFamilyInstance(fi));
		}

		/// <summary>
		/// The cast to FamilySymbol holds because OfClass keeps only elements of that class.
		/// </summary>
		public IEnumerable<IRevitFamilySymbol> FamilySymbols()
		{
			return
				new FilteredElementCollector(_document).WhereElementIsElementType()
													   .OfClass(typeof(FamilySymbol))
													   .Select(f => new RevitFamilySymbol((FamilySymbol) f));
		}

		public IEnumerable<IRevitFamily> Families()
		{
			// No instance or type filter is applied; OfClass alone limits the result to Family
			// elements.
			FilteredElementCollector collector = new FilteredElementCollector(_document);
			return collector.OfClass(typeof(Family)).Select(f => new RevitFamily((Family) f));
		}

		/// <summary>
		/// The GUID is compared as text with Guid.ToString(), which gives lowercase hyphenated
		/// digits, so upper case or braces will not match. First throws InvalidOperationException
		/// when no shared parameter matches.
		/// </summary>
		public IRevitSharedParameterElement GetSharedParameterByGuid(string guid)
		{
			return new RevitSharedParameterElement((from fe in new FilteredElementCollector(_document)
															.WhereElementIsNotElementType()
															.OfType<SharedParameterElement>()
													where fe.GuidValue.ToString() == guid
													select fe).First());
		}


		/// <summary>
		/// ToElements builds the list of every ElementType before filtering. FamilyName is compared
		/// case-sensitively, and the first match or null is returned.
		/// </summary>
		public IRevitElementType GetElementType(string familyName)
		{
			Guard.ThrowIf.Argument.IsNull(familyName, nameof(familyName));
			FilteredElementCollector elements = new FilteredElementCollector(_document);
			elements.OfClass(typeof(ElementType));

			return (from element in elements.ToElements()
					where ((ElementType) element).FamilyName.Equals(familyName)
					select new RevitElementType((ElementType) element)).FirstOrDefault();
		}

		/// <summary>
		/// No type filter is applied, so both instances and element types of the category are
		/// returned.
		/// </summary>
		public IEnumerable<IRevitElement> GetElementByCategory(RevitElementId categoryId)
		{
			Guard.ThrowIf.Argument.IsNull(categoryId, nameof(categoryId));
			FilteredElementCollector elements = new FilteredElementCollector(_document);
			return elements.OfCategoryId(categoryId.ToRevitId()).ToElements().Select(e => new RevitElement(e));
		}

		public IEnumerable<IRevitLevel> Levels()
		{
			FilteredElementCollector elements = new FilteredElementCollector(_document);
			elements.WhereElementIsNotElementType();
			return elements.OfType<Level>().Select(level => new RevitLevel(level));
		}

		/// <summary>
		/// Each id's Id value is cast to BuiltInCategory, so the input must hold built-in category
		/// ids. Only non-type elements in any of those categories pass.
		/// </summary>
		public IEnumerable<IRevitElement> GetElements(
			IEnumerable<RevitElementId> matchingCategories)
		{
			Guard.ThrowIf.Argument.IsNull(matchingCategories, nameof(matchingCategories));
			FilteredElementCollector collector = new FilteredElementCollector(_document);
			ElementMulticategoryFilter multicategories = new ElementMulticategoryFilter(
				matchingCategories.Select(id => (BuiltInCategory) id.Id).ToList());

			collector.WhereElementIsNotElementType();
			collector.WherePasses(multicategories);
			return collector.Select(e => new RevitElement(e));
		}

		public IEnumerable<IRevitFamilyInstance> GetViewElements(IRevitView view)
		{
			Guard.ThrowIf.Argument.IsNull(view, nameof(view));
			// A collector scoped to the view id returns only elements visible in that view; OfType
			// then keeps only family instances.
			FilteredElementCollector collector = new FilteredElementCollector(_document, view.Id.ToRevitId());
			collector.WhereElementIsNotElementType();
			return collector.ToElements().OfType<FamilyInstance>().Select(e => new RevitFamilyInstance(e));
		}

		/// <summary>
		/// ExtensibleStorageFilter keeps elements that carry an entity of the given schema;
		/// instances and types are both included.
		/// </summary>
		public IEnumerable<IRevitElement> GetElementsWithExtensibleData(System.Guid schemaId)
		{
			FilteredElementCollector elements = new FilteredElementCollector(_document);
			elements.WherePasses(new ExtensibleStorageFilter(schemaId));
			return elements.ToElements().Select(e => new RevitElement(e));
		}

		public IEnumerable<IRoom> Rooms()
		{
			FilteredElementCollector elements = new FilteredElementCollector(_document);
			elements.WhereElementIsNotElementType();

			// No category filter is used, so every non-type element is built into a list and
			// OfType then picks out the rooms.
			return elements.ToElements()
						   .OfType<Autodesk.Revit.DB.Architecture.Room>()
						   .Select(e => new Room(e));
		}

		public IEnumerable<ISpace> Spaces()
		{
			FilteredElementCollector elements = new FilteredElementCollector(_document);
			elements.WhereElementIsNotElementType();

			// Like Rooms, every non-type element is built into a list before OfType keeps only
			// spaces.
			return
				elements.ToElements().OfType<Autodesk.Revit.DB.Mechanical.Space>().Select(e => new Space(e));
		}
		#endregion
	}
}
