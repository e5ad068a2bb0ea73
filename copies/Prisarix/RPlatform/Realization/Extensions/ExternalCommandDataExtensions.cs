/*
 * Shortcuts from the ExternalCommandData a Revit command receives to its UI application, active UI
 * document, database document and application, plus a pick helper that turns a failed selection
 * into null.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;

namespace Prisarix.RPlatform.Realization.Extensions
{
	public static class ExternalCommandDataExtensions
	{
		#region [ Public ] Methods

		public static Autodesk.Revit.DB.Document Document(this ExternalCommandData commandData)
		{
			return commandData.Application.ActiveUIDocument.Document;
		}

		public static Autodesk.Revit.UI.UIDocument UIDocument(this ExternalCommandData commandData)
		{
			return commandData.Application.ActiveUIDocument;
		}

		public static Autodesk.Revit.ApplicationServices.Application Application(this ExternalCommandData commandData)
		{
			return commandData.Application.Application;
		}

		public static Autodesk.Revit.UI.UIApplication UIApplication(this ExternalCommandData commandData)
		{
			return commandData.Application;
		}

		/// <summary>
		/// Any exception from the pick, such as the one Revit raises when the user cancels, is
		/// swallowed and returned as null, so callers must check the result for null instead of
		/// catching.
		/// </summary>
		public static Autodesk.Revit.DB.Reference PickObject(this ExternalCommandData commandData, ObjectType objectType, string statusPrompt)
		{
			Autodesk.Revit.DB.Reference reference;

			try
			{
				reference = commandData.UIDocument().Selection.PickObject(objectType, statusPrompt);
			}
			catch (Exception)
			{
				return null;
			}

			return reference;
		}

		#endregion
	}
}
