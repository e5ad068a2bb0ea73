/*
 * Shortcut extensions that reach the application, UI application, active UI document and active
 * document from ExternalCommandData. All of them go through commandData.Application. PickObject
 * goes through UIDocument() and turns any pick failure into null.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="ExternalCommandData"/> 
    /// </summary>
    public static class ExternalCommandDataExtensions
    {
        /// <summary>
        /// Получить активный документ
        /// </summary>
        public static Document Document(this ExternalCommandData commandData)
        {
            // With no document open, ActiveUIDocument is null, so this throws
            // NullReferenceException where UIDocument() would return null.
            return commandData.Application.ActiveUIDocument.Document;
        }

        /// <summary>
        /// Получить UI-документ
        /// </summary>
        public static UIDocument UIDocument(this ExternalCommandData commandData)
        {
            return commandData.Application.ActiveUIDocument;
        }

        /// <summary>
        /// Получить приложение
        /// </summary>
        public static Autodesk.Revit.ApplicationServices.Application Application(this ExternalCommandData commandData)
        {
            return commandData.Application.Application;
        }

        /// <summary>
        /// Получить UI-приложение
        /// </summary>
        public static UIApplication UIApplication(this ExternalCommandData commandData)
        {
            return commandData.Application;
        }

        /// <summary>
        /// Выбрать объект
        /// </summary>
        public static Reference PickObject(this ExternalCommandData commandData, ObjectType objectType, string statusPrompt)
        {
            // Any exception thrown while picking, including the one Revit raises when the pick is
            // cancelled, is swallowed. Callers must treat null as "nothing picked".
            try
            {
                return commandData.UIDocument().Selection.PickObject(objectType, statusPrompt);
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }
}
