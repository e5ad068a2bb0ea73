/*
 * Turns a line view part into a solid of fixed radius 10 swept along the segment between its two
 * points, after the points are rotated by the part's three angles and moved by its Center. Caching
 * is switched off: TryGetCached always reports a miss and AddToCache stores nothing, so each call
 * creates new entities in the model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils.Geometry;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using IIfcRepresentationItem = Xbim.Ifc4.Interfaces.IIfcRepresentationItem;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories
{
    internal sealed class LineViewPartRepresentationFactory : IViewPartRepresentationFactory
    {
        private readonly ExtrudedAreaSolidFactory _solidCreator = new();

        #region IViewPartRepresentationFactory Members

        public bool TryGetCached(Acad.IViewPart viewPart, out ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem>? result)
        {
            result = null;
            return false;
        }

        public void AddToCache(Acad.IViewPart viewPart, ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> result)
        {
        }

        public ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> Generate(Acad.IViewPart viewPart, IIfcModelDecorator model)
        {
            var lineViewPart = (Acad.LineViewPart)viewPart;

            var circleProfile = model.InstanceFactory.CircleProfileDef(_ => { })
                                     .Self(p =>
                                           {
                                               p.ProfileType = IfcProfileTypeEnum.AREA;
                                               // The radius stays 10 whatever the part's size.
                                               p.Radius = (IfcPositiveLengthMeasure)10;
                                           });

            var profileLocation = model.CreatePoint(0, 0);

            circleProfile.Position = model.InstanceFactory.Axis2Placement2D(_ => { });
            circleProfile.Position.Location = profileLocation;

            // The matrix is used directly here, without first multiplying identity axes as the
            // cone factory does.
            var rotationMatrix = Matrix3DFactory.CreateRotationMatrix(lineViewPart.AlphaRot, lineViewPart.BetaRot, lineViewPart.GammaRot);

            var directrix = new List<Utils.Point3d.Point3d>() { lineViewPart.Point1, lineViewPart.Point2 };

            // Each point is rotated about the origin first and then shifted. With no rotation,
            // Center (1,1,1) and points (0,0,0) and (0,0,5), the path runs from (1,1,1) to
            // (1,1,6).
            directrix = directrix.Select(p => rotationMatrix * p + lineViewPart.Center).ToList();

            return _solidCreator.CreateExtrudedSolid(
                                                     circleProfile,
                                                     directrix.AsReadOnly(),
                                                     model
                                                    ).AsReadOnly();
        }

        #endregion
    }
}
