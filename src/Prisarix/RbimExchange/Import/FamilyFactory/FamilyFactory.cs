/*
 * Serves as the shared base of the family factories: it holds the application information and
 * category provider, and provides the parameter and save-and-load steps that subclasses call at
 * the end of their own transactions.
 */
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RbimExchange.Import.CategoriesTools;
using System.Collections.Generic;
using Prisarix.EBimSerializer.Serialize;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RbimExchange.Resources;

namespace Prisarix.RbimExchange.Import.FamilyFactory
{
	public abstract class FamilyFactory
	{
		protected readonly IApplicationInformation ApplicationInformation;
		protected readonly CategoriesProvider CategoriesProvider;

		protected FamilyFactory(IApplicationInformation applicationInformation, CategoriesProvider categoriesProvider)
		{
			Guard.ThrowIf.Argument.IsNull(applicationInformation, "applicationInformation");
			Guard.ThrowIf.Argument.IsNull(categoriesProvider, "categoriesProvider");
			ApplicationInformation = applicationInformation;
			CategoriesProvider = categoriesProvider;
		}
		/// <summary>
		/// Every property gets a text parameter: instance properties take the Strings.RBim prefix
		/// and type properties the Strings.RBimБд prefix. Only type properties receive values here,
		/// so instance parameters stay empty. A type property "Mark" becomes the type parameter
		/// "&lt;RBimБд&gt; Mark" holding its value.
		/// </summary>
		protected static void CreateAndSetParameters(IReadOnlyCollection<PropertyInfo> properties, IRevitDocument familyDocument)
		{
			foreach (PropertyInfo propertyInfo in properties)
			{
				string parameterName = propertyInfo.IsInstanceProperty
					? Strings.RBim + " " + propertyInfo.Name
					: Strings.RBimБд + " " + propertyInfo.Name;
				// Names that already exist, including a repeated property name, are not added a
				// second time.
				if (!familyDocument.FamilyManager.ParameterExists(parameterName))
				{
					familyDocument.FamilyManager.AddTextParameter(parameterName, propertyInfo.IsInstanceProperty);
				}
			}
			// Values are set in a second pass, so every parameter already exists when Set is
			// called.
			IEnumerable<PropertyInfo> typeProperties = properties.Where(p => !p.IsInstanceProperty);
			foreach (PropertyInfo typeProperty in typeProperties)
			{
				string typeParameterName = Strings.RBimБд + " " + typeProperty.Name;
				familyDocument.FamilyManager.Set(typeParameterName, typeProperty.Value);
			}
		}
		/// <summary>
		/// Saves to path/name.rfa, replacing any existing file, then loads the saved family into
		/// the project and closes the family document without saving again. The document stays open
		/// until after the load because the load reads from it.
		/// </summary>
		protected static IRevitFamily SaveAndLoadFamily(IRevitDocument familyDocument, IRevitDocument project, string name, string path)
		{
			ISaveAsOptions saveAsOptions = familyDocument.Create.CreateSaveAsOptions();
			saveAsOptions.OverwriteExistingFile = true;
			familyDocument.SaveAs(OS.PathCombiner.Combine(path, name + ".rfa"), saveAsOptions);
			IRevitFamily family = familyDocument.LoadFamily(project);
			familyDocument.Close(false);
			return family;
		}
	}
}
