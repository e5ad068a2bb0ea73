/*
 * Adapts Revit's UI selection to the platform ISelection interface. Picks and selected ids are
 * converted between Revit types and platform ids. Picking failures become null, except that
 * Revit's InvalidOperationException from PickPoint is rethrown as the .NET
 * InvalidOperationException. The typed pick combines the document wrapper and an element factory:
 * the nested filter limits what can be picked, and the same pair then turns the picked id into a
 * typed element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI.Selection;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Holds a Revit Selection and the RevitDocument it belongs to, and uses the document to
    /// resolve picked ids into platform elements.
    /// </summary>
    internal sealed class Selection : ISelection
    {
        private readonly Autodesk.Revit.UI.Selection.Selection _revitSelection;
        private readonly RevitDocument _document;

        public Selection(Autodesk.Revit.UI.Selection.Selection revitSelection, RevitDocument revitDocument)
        {
            Guard.ThrowIf.Argument.IsNull(revitDocument, nameof(revitDocument));
            Guard.ThrowIf.Argument.IsNull(revitSelection, nameof(revitSelection));

            this._revitSelection = revitSelection;
            this._document = revitDocument;
        }

        /// <summary>
        /// Выбрать объект
        /// </summary>
        /// <param name="objectType">Тип объекта</param>
        /// <param name="prompt">Подсказка</param>
        /// <returns>Ссылка на выбранный объект</returns>
        public IElementReference PickObject(RevitObjectType objectType, string prompt)
        {
            try
            {
                // Any exception from the pick, including cancellation, is caught below and yields
                // null.
                var result = _revitSelection.PickObject(objectType.GetRevitObjectType(), prompt);
                return new ElementReference(result);
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Выбрать объект с фильтрацией
        /// </summary>
        /// <typeparam name="T">Тип выбираемого объекта</typeparam>
        /// <param name="objectType">Тип объекта</param>
        /// <param name="factory">Фабрика</param>
        /// <param name="prompt">Подсказка</param>
        /// <returns>Выбранный объект</returns>
        public T PickObject<T>(RevitObjectType objectType, ITypedRevitElementFactory<T> factory, string prompt) where T : class, IRevitElement
        {
            try
            {
                // The SelectionFilter only lets the user pick elements the factory accepts. The
                // picked id is then resolved through the same document.
                var reference = _revitSelection.PickObject(objectType.GetRevitObjectType(), new SelectionFilter<T>(_document, factory), prompt);
                var selectedElement = _document.GetElement(reference.ElementId.ToPrisarixId());
                // If the id no longer resolves to an element, the result is default(T), which is
                // null because T is a class.
                return selectedElement != null ? factory.Create(selectedElement) : default(T);
            }
            catch (System.Exception)
            {
                return default(T);
            }

        }

        /// <summary>
        /// Выбрать точку
        /// </summary>
        /// <param name="promt">Подсказла выбора</param>
        /// <returns>Выбранная точка</returns>
        public Prisarix.Geometry.Objects.Position3D PickPoint(string promt)
        {
            try
            {
                return _revitSelection.PickPoint(promt).ToPosition3D();
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException e)
            {
                // Only Revit's InvalidOperationException is rethrown, as
                // System.InvalidOperationException with the same message. This catch must stay
                // above the general catch, which turns every other failure into null.
                throw new InvalidOperationException(e.Message);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Получить коллекцию выбранных объектов
        /// </summary>
        public IEnumerable<RevitElementId> GetElementIds()
        {
            // Select is lazy, so ids are converted only when the caller enumerates them.
            return _revitSelection.GetElementIds().Select(id => id.ToPrisarixId());
        }

        /// <summary>
        /// Установить коллекцию выбранных объектов
        /// </summary>
        public void SetElementIds(IEnumerable<RevitElementId> elementIds)
        {
            // The ids are materialized into a list because Revit's SetElementIds needs a
            // collection, not a lazy sequence.
            var ids = elementIds.Select(i => i.ToRevitId()).ToList();
            _revitSelection.SetElementIds(ids);
        }

        /// <summary>
        /// Lets the user highlight and pick only those elements that the document wrapper can
        /// resolve and that the factory reports as suitable.
        /// </summary>
        private sealed class SelectionFilter<T> : ISelectionFilter where T : IRevitElement
        {
            private readonly IRevitDocument _revitDocument;
            private readonly ITypedRevitElementFactory<T> _factory;

            public SelectionFilter(IRevitDocument revitDocument, ITypedRevitElementFactory<T> factory)
            {
                this._revitDocument = revitDocument;
                this._factory = factory;
            }

            public bool AllowElement(Autodesk.Revit.DB.Element element)
            {
                if (element == null)
                {
                    return false;
                }

                // An element is accepted only when it resolves to a platform element and
                // factory.IsSuitable returns true.
                var prisarixElement = _revitDocument.GetElement(element.Id.ToPrisarixId());
                return prisarixElement != null && _factory.IsSuitable(prisarixElement);
            }

            public bool AllowReference(Autodesk.Revit.DB.Reference reference, Autodesk.Revit.DB.XYZ position)
            {
                // Returning false rejects any candidate offered as a reference, so only whole
                // elements accepted by AllowElement can be picked.
                return false;
            }
        }
    }
}
