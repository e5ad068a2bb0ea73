/*
 * Placed instance of a family symbol, exposing its host, containing space, sub-elements, transform
 * and orientation vectors.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using System;
using System.Collections.Generic;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitFamilyInstance: IRevitElement, IEquatable<IRevitElement>
    {
        IRevitFamilySymbol Symbol { get; }

        Position3D ElementCenter { get; }
        IEnumerable<IRevitElement> GetSubElements();

        IRevitElement Host { get; }

        /// <summary>
        /// Connector points come back as a mutable List&lt;Point3D&gt; rather than a read-only
        /// sequence.
        /// </summary>
        List<Point3D> Connectors { get; }

        ISpace Space { get; }

        ITransform GetTransform();

        Vector3D HandOrientation { get; }
        Vector3D FacingOrientation { get; }
    }
}
