// Stand-in for Xbim, written from the callers: the 3D context of a model, a holder of what a tessellator would store.
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.ModelGeometry.Scene
{
    /// <summary>
    /// Reads shape instances and geometries from the model's geometry store. This stand-in has no
    /// tessellator: CreateContext adds nothing, so a model only has the shapes already in its store.
    /// </summary>
    public sealed class Xbim3DModelContext
    {
        private readonly IModel _model;

        public Xbim3DModelContext(IModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Would triangulate the model's products; here it leaves the store as it is and reports success.
        /// </summary>
        public bool CreateContext() => true;

        public IEnumerable<XbimShapeInstance> ShapeInstances()
        {
            using (var reader = _model.GeometryStore.BeginRead())
                return reader.ShapeInstances.ToList();
        }

        public IEnumerable<XbimShapeInstance> ShapeInstancesOf(IIfcProduct product)
        {
            using (var reader = _model.GeometryStore.BeginRead())
                return reader.ShapeInstancesOfEntity(product).ToList();
        }

        /// <summary>
        /// The stored geometry of an instance; empty data when the store has none.
        /// </summary>
        public XbimShapeGeometry ShapeGeometry(XbimShapeInstance instance)
        {
            using (var reader = _model.GeometryStore.BeginRead())
                return reader.ShapeGeometry(instance.ShapeGeometryLabel) ?? new XbimShapeGeometry { ShapeLabel = instance.ShapeGeometryLabel };
        }
    }

    /// <summary>
    /// The colours of a surface style.
    /// </summary>
    public sealed class XbimTexture
    {
        private XbimTexture(XbimColourMap colourMap)
        {
            ColourMap = colourMap;
        }

        public XbimColourMap ColourMap { get; }

        /// <summary>
        /// One colour per shading element of the style, named after the style, with alpha from its
        /// transparency (transparency 0.25 gives alpha 0.75).
        /// </summary>
        public static XbimTexture Create(IIfcSurfaceStyle style)
        {
            if (style == null)
                throw new ArgumentNullException(nameof(style));
            var map = new XbimColourMap();
            var name = style.Name.HasValue ? style.Name.Value.ToString() : string.Empty;
            foreach (var shading in style.Styles.OfType<IIfcSurfaceStyleShading>())
            {
                var colour = shading.SurfaceColour;
                if (colour == null)
                    continue;
                var transparency = shading.Transparency.HasValue ? (double)shading.Transparency.Value : 0.0;
                map.Add(new XbimColour(name, (float)(double)colour.Red, (float)(double)colour.Green, (float)(double)colour.Blue,
                                       (float)(1 - transparency)));
            }
            return new XbimTexture(map);
        }
    }
}
