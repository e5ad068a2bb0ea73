/*
 * Helpers on a Revit Document: a project check, and creation of a SharedParameterElement from a
 * GUID by briefly pointing the application at the shared parameter file from
 * IApplicationInformation.
 */
using Prisarix.RBim.RPlatform.Application;
using System;
using System.Linq;

namespace Prisarix.RPlatform.Realization.Extensions
{
	public static class DocumentExtensions
	{
		#region [ Public ] Methods

		public static bool IsProject(this Autodesk.Revit.DB.Document document)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));

			// The validity test runs first, so an invalid object is never asked for its
			// ProjectInformation.
			return document.IsValidObject && document.ProjectInformation is not null;
		}

		public static Autodesk.Revit.DB.SharedParameterElement CreateSharedParameterElement(this Autodesk.Revit.DB.Document document, Guid parameterName,
			IApplicationInformation applicationInformation)
		{
			// The shared parameter file setting belongs to the application, so it is saved here
			// and restored in finally even when lookup or creation throws.
			var originalSharedParametersFilename = document.Application.SharedParametersFilename;

			document.Application.SharedParametersFilename = applicationInformation.SharedParametersFile;

			try
			{
				var definitionFile = document.Application.OpenSharedParameterFile();

				var definitions = new System.Collections.Generic.Dictionary<Guid, Autodesk.Revit.DB.ExternalDefinition>();

				// A GUID seen more than once keeps the definition found last: later groups
				// overwrite earlier ones, and within a group the name ordering decides.
				foreach (var group in definitionFile.Groups)
					foreach (var definition in group.Definitions.OrderBy(d => d.Name).OfType<Autodesk.Revit.DB.ExternalDefinition>())
						definitions[definition.GUID] = definition;

				var externalDefinition = definitions[parameterName];

				var sharedParameterElement = Autodesk.Revit.DB.SharedParameterElement.Create(document, externalDefinition);

				return sharedParameterElement;
			}
			finally
			{
				document.Application.SharedParametersFilename = originalSharedParametersFilename;
			}
		}

		#endregion
	}
}
