/*
 * Builds IFC representation items for graphics view parts. Each contained entity is sent to a
 * converter chosen by its runtime type, and the resulting items are styled when the entity has its
 * own colour. All items are collected in entity order. Converters are registered once in the
 * constructor, and results can be cached in a list of view part and item pairs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories
{
    internal sealed class GraphicsViewPartRepresentationFactory : IViewPartRepresentationFactory
    {
        private readonly RenderingStyleGenerator _renderingStyleGenerator;
        /// <summary>
        /// The dictionary is keyed by exact runtime type, so a subclass of a registered type is not
        /// matched. Only ShellEntity is registered, and any other entity type makes Generate throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Type, ICwEntityIfcFactory> _factories = new();

        private readonly List<KeyValuePair<Acad.ViewParts.GraphicsViewPart, ReadOnlyCollection<IIfcRepresentationItem>>> _cache =
                new();

        public GraphicsViewPartRepresentationFactory(RenderingStyleGenerator renderingStyleGenerator)
        {
            _renderingStyleGenerator = renderingStyleGenerator;
            RegisterFactories();
        }

        public bool TryGetCached(Acad.IViewPart viewPart, out ReadOnlyCollection<IIfcRepresentationItem>? result)
        {
            result = null;

            var graphicsViewPart = (Acad.ViewParts.GraphicsViewPart)viewPart;

            // This is a linear scan using Equals. A miss returns a default pair with a null Value,
            // and duplicate keys added later are never reached.
            var kv = _cache.FirstOrDefault(kv => kv.Key.Equals(graphicsViewPart));

            if (kv.Value is not null)
            {
                result = kv.Value;
                return true;
            }

            return false;

        }

        public void AddToCache(Acad.IViewPart viewPart, ReadOnlyCollection<IIfcRepresentationItem> result)
        {
            _cache.Add(new((Acad.ViewParts.GraphicsViewPart)viewPart, result));
        }

        public ReadOnlyCollection<IIfcRepresentationItem> Generate(Acad.IViewPart viewPart, IIfcModelDecorator model)
        {
            var graphicsViewPart = (Acad.ViewParts.GraphicsViewPart)viewPart;

            var representationItems = new List<IIfcRepresentationItem>();

            foreach (var entity in graphicsViewPart.GraphicsEntities)
            {
                var items = _factories[entity.GetType()].GenerateIfcView(entity, graphicsViewPart, model);

                // Entities whose colour follows the layer get no explicit style.
                if (!entity.Color.IsByLayer)
                    items.ForEach(rep => _renderingStyleGenerator.AssignStyleToItem(
                                                                                    rep,
                                                                                    entity.Color.Color,
                                                                                    model));
                model.Commit(); //To avoid creating multiply styles together with representationItems AssignStyleToItem should be called first

                // Items keep the order of the entities. The model is committed once per entity,
                // even when an entity produced no items.
                representationItems.AddRange(items);
            }

            return representationItems.AsReadOnly();
        }

        private void RegisterFactories()
        {
            _factories[typeof(ShellEntity)] = new ShellEntityIfcFactory();
        }
    }
}
