/*
 * Geometry queries on Revit elements. They find an element's bounding-box center and collect other
 * non-type elements that intersect it. Solid-based queries take the element's first solid found by
 * GetFirstSolid, while the others use the element's model bounding box as an Outline. Each query
 * builds a FilteredElementCollector over the given document and narrows it with chained
 * WherePasses calls.
 */
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace Prisarix.RPlatform.Realization.Extensions
{
    /// <summary>
    /// Расширения для <see cref="Element"/>
    /// </summary>
    public static class RevitElementExtensions
    {
        /// <summary>
        /// Получить центр габаритного контейнера элемента
        /// </summary>
        /// <param name="element">Элемент</param>
        /// <returns>Точка центра</returns>
        public static XYZ GetElementCenter(this Element element)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));

            // Passing null as the view asks for the model-space bounding box, not one tied to a
            // particular view.
            var boundingBox = element.get_BoundingBox(null);
            // The midpoint of the box diagonal. For example, Min (0,0,0) and Max (2,4,6) give
            // (1,2,3).
            return (boundingBox.Max + boundingBox.Min) * 0.5;
        }

        /// <summary>
        /// Получить элементы, пересекающие контур указанного элемента
        /// </summary>
        /// <param name="element">Элемент</param>
        /// <param name="document">Документ</param>
        /// <returns>Коллекция элементов</returns>
        public static IEnumerable<Element> GetElementsInside(this Element element, Document document)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            // The element's geometry is read with default options from the document's application.
            // Only the first solid found, top-level or inside a nested instance, is used as the
            // test volume.
            var solid = GetFirstSolid(element.get_Geometry(document.Application.Create.NewGeometryOptions()));
            var collector = new FilteredElementCollector(document);

            // Skipping element types leaves only placed instances, since types carry no location
            // to intersect.
            collector.WhereElementIsNotElementType();
            collector.WherePasses(new ElementIntersectsSolidFilter(solid));

            return collector.ToElements();
        }

        /// <summary>
        /// Получить элементы, пересекающие контур указанного элемента
        /// </summary>
        /// <param name="element">Элемент</param>
        /// <param name="document">Документ</param>
        /// <param name="elementsCategories">Коллекция категорий, для выбора элементов из которых производится проверка</param>
        /// <returns>Коллекция элементов</returns>
        public static IEnumerable<Element> GetElementsInside(this Element element, Document document, IEnumerable<BuiltInCategory> elementsCategories)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(elementsCategories, nameof(elementsCategories));

            var solid = GetFirstSolid(element.get_Geometry(document.Application.Create.NewGeometryOptions()));
            var collector = new FilteredElementCollector(document);

            collector.WhereElementIsNotElementType();
            // An element passes if its category equals any one of the given built-in categories.
            // Each category becomes an ElementCategoryFilter, and all of them are OR-combined.
            var categoryFilter = new LogicalOrFilter(elementsCategories.Select(ec => new ElementCategoryFilter(ec)).ToList<ElementFilter>());
            collector.WherePasses(categoryFilter);
            // The solid test is added after the category filter. Collector filters combine with
            // AND, so an element must match a category and intersect the solid.
            collector.WherePasses(new ElementIntersectsSolidFilter(solid));

            return collector.ToElements();
        }

        /// <summary>
        /// Получить элементы, габариты которых пересекают габариты указанного элемента
        /// </summary>
        /// <param name="element">Элемент</param>
        /// <param name="document">Документ</param>
        /// <param name="typeList">Коллекция типов элементов</param>
        /// <param name="categories">Коллекция категорий элементов</param>
        /// <returns>Коллекция элементов</returns>
        public static IEnumerable<Element> GetBoundingBoxIntersectingElements(this Element element, Document document, IEnumerable<System.Type> typeList, IEnumerable<BuiltInCategory> categories)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(categories, nameof(categories));
            Guard.ThrowIf.Argument.IsNull(typeList, nameof(typeList));

            // An element qualifies if its .NET class is in typeList or its category is in
            // categories. The class and category filters are joined by LogicalOrFilter.
            var classFilter = new ElementMulticlassFilter(typeList.ToList());
            var categoryFilter = new ElementMulticategoryFilter(categories.ToList());
            var classOrCategoryFilter = new LogicalOrFilter(classFilter, categoryFilter);

            var collector = new FilteredElementCollector(document);
            collector.WhereElementIsNotElementType();

            var boundingBox = element.get_BoundingBox(null);
            // Candidates are those whose bounding boxes overlap the element's own model bounding
            // box. This test uses box overlap only, not actual geometry.
            collector.WherePasses(new BoundingBoxIntersectsFilter(new Outline(boundingBox.Min, boundingBox.Max)));
            collector.WherePasses(classOrCategoryFilter);
            // The source element's own box always overlaps itself, so its id is excluded
            // explicitly.
            collector.Excluding(new List<ElementId> { element.Id });

            // The collector itself is returned, so its filters are evaluated only when the caller
            // enumerates it.
            return collector;
        }

        /// <summary>
        /// Получить элементы, пересекающие указанный элемент
        /// </summary>
        /// <param name="element">Элемент</param>
        /// <param name="document">Документ</param>
        /// <returns>Коллекция элементов</returns>
        public static IEnumerable<Element> GetIntersectingElements(this Element element, Document document)
        {
            Guard.ThrowIf.Argument.IsNull(element, nameof(element));
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));

            var collector = new FilteredElementCollector(document);
            collector.WhereElementIsNotElementType();

            var boundingBox = element.get_BoundingBox(null);
            // The bounding-box filter narrows candidates first. ElementIntersectsElementFilter
            // then keeps only those whose actual geometry intersects the element.
            collector.WherePasses(new BoundingBoxIntersectsFilter(new Outline(boundingBox.Min, boundingBox.Max)));
            collector.WherePasses(new ElementIntersectsElementFilter(element));

            return collector;
        }

        /// <summary>
        /// Depth-first search over the geometry. It returns the first Solid met at this level, or
        /// recurses into each GeometryInstance's instance geometry, which is in model coordinates.
        /// It returns null when no solid exists at any depth.
        /// </summary>
        private static Solid GetFirstSolid(GeometryElement geometry)
        {
            foreach (var geometryObject in geometry)
            {
                var solid = geometryObject as Solid;
                if (solid != null)
                    return solid;

                var instance = geometryObject as GeometryInstance;
                if (instance != null)
                {
                    var instanceSolid = GetFirstSolid(instance.GetInstanceGeometry());
                    if (instanceSolid != null)
                        return instanceSolid;
                }
            }

            return null;
        }

    }
}
