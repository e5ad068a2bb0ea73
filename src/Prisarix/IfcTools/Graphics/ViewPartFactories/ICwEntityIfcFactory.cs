using System.Collections.ObjectModel;
using Prisarix.Acad.ViewParts;
using Prisarix.Graphic.EntityGraphics;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories
{
    /// <summary>
    /// Makes the IFC representation items of one graphics entity of a graphics view part.
    /// </summary>
    internal interface ICwEntityIfcFactory
    {
        /// <summary>
        /// Items of <paramref name="shellEntity"/> placed as <paramref name="viewPart"/> places it.
        /// </summary>
        ReadOnlyCollection<IIfcRepresentationItem> GenerateIfcView(IShellEntity shellEntity, GraphicsViewPart viewPart, IIfcModelDecorator model);
    }
}
