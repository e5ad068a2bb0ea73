/*
 * Turns cone view parts into IFC geometry. When the two radii match within 0.00001, the part
 * becomes a circle profile extruded along its rotated Z axis; otherwise it becomes a trapezium
 * profile revolved a full turn. Both paths build a rotation matrix from the part's three angles
 * and place the solid at its Center. Generated item lists can be kept in a list-based cache keyed
 * by view part equality, which TryGetCached scans and AddToCache appends to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;
using IIfcRepresentationItem = Xbim.Ifc4.Interfaces.IIfcRepresentationItem;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories
{
    internal sealed class ConeViewPartRepresentationFactory : IViewPartRepresentationFactory
    {
        #region Private Fields
        private readonly ExtrudedAreaSolidFactory _solidCreator = new();

        /// <summary>
        /// Pairs are searched linearly with Equals. AddToCache never checks for an existing key, so
        /// a repeated key is stored again and the earliest entry keeps winning lookups.
        /// </summary>
        private readonly List<KeyValuePair<Acad.ConeViewPart, ReadOnlyCollection<IIfcRepresentationItem>>> _cache =
                new();
        #endregion

        #region IViewPartRepresentationFactory Members

        public bool TryGetCached(Acad.IViewPart viewPart, out ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem>? result)
        {
            // Any other view part type throws InvalidCastException here.
            var coneViewPart = (Acad.ConeViewPart)viewPart;

            var kv = _cache.FirstOrDefault(kv => kv.Key.Equals(coneViewPart));

            // On a miss FirstOrDefault yields a default pair whose Value is null, which is how a
            // miss is told apart from a hit.
            if (kv.Value is not null)
            {
                result = kv.Value;
                return true;
            }

            result = null;
            return false;
        }

        public void AddToCache(Acad.IViewPart viewPart, ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> result)
        {
            _cache.Add(new((Acad.ConeViewPart)viewPart, result));
        }

        public ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> Generate(Acad.IViewPart viewPart, IIfcModelDecorator model)
        {
            var coneViewPart = (Acad.ConeViewPart)viewPart;

            // Radii differing by more than 0.00001, such as 2 and 3, take the revolved cone path.
            // Radii of 2 and 2.000001 count as equal and give a cylinder built from Radius1 alone.
            if (!coneViewPart.Radius1.EqualsWithEpsilon(coneViewPart.Radius2, 0.00001))
                return GenerateCone(coneViewPart, model);
            return GenerateCylinder(coneViewPart, model);
        }

        private ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> GenerateCylinder(Acad.ConeViewPart viewPart, IIfcModelDecorator model)
        {
            var profile = model.InstanceFactory.CircleProfileDef(_ => { })
                               .Self(p =>
                                     {
                                         p.ProfileType = IfcProfileTypeEnum.AREA;
                                         p.Radius = (IfcPositiveLengthMeasure)viewPart.Radius1;
                                     });

            var profileLocation = model.CreatePoint(0, 0);

            profile.Position = model.InstanceFactory.Axis2Placement2D(_ => { });
            profile.Position.Location = profileLocation;

            var rotationMatrix = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
            // Starting from the identity axes, the matrix's Z axis becomes the extrusion direction
            // below and its X axis the reference direction.
            rotationMatrix *= Matrix3DFactory.CreateRotationMatrix(viewPart.AlphaRot, viewPart.BetaRot, viewPart.GammaRot);

            profile.Position.RefDirection = model.CreateDirection(1.0, 0.0);

            // The start point is moved back half the height along the rotated Z so the cylinder is
            // centred on Center. With Center (0,0,0), Height 10 and no rotation, the solid spans z
            // = -5 to z = 5.
            return _solidCreator.CreateExtrudedSolid(
                                                     profile,
                                                     rotationMatrix.Z,
                                                     viewPart.Height,
                                                     rotationMatrix.X,
                                                     model,
                                                     viewPart.Center + rotationMatrix.Z * (-viewPart.Height / 2)
                                                    ).AsReadOnly();
        }

        private ReadOnlyCollection<Xbim.Ifc4.Interfaces.IIfcRepresentationItem> GenerateCone(Acad.ConeViewPart coneViewPart, IIfcModelDecorator model)
        {
            var solid = model.InstanceFactory.RevolvedAreaSolid(_ => { });

            // 2π is a full revolution when plane angles are in radians.
            solid.Angle = (IfcPlaneAngleMeasure)(2 * Math.PI);

            var rotationMatrix = new Matrix3D(Point3d.AxeX, Point3d.AxeY, Point3d.AxeZ);
            rotationMatrix *= Matrix3DFactory.CreateRotationMatrix(coneViewPart.AlphaRot, coneViewPart.BetaRot, coneViewPart.GammaRot);

            var placement = model.InstanceFactory.Axis1Placement(_ => { });
            placement.Location = model.CreatePoint(0, 0, 0);
            // The revolution axis runs along the profile's local Y through its origin, so the
            // profile's Height lies along the axis and its X extent sweeps around it.
            placement.Axis = model.CreateDirection(Point3d.AxeY);

            solid.Axis = placement;

            solid.Position = model.InstanceFactory.Axis2Placement3D(_ => { });
            solid.Position.Location = model.CreatePoint(coneViewPart.Center);
            // The solid's local Z is set to the rotated Y axis and its reference direction to the
            // rotated X axis, which orients the revolved profile plane by the part's angles.
            solid.Position.Axis = model.CreateDirection(rotationMatrix.Y);
            solid.Position.RefDirection = model.CreateDirection(rotationMatrix.X);

            var rectangle = model.InstanceFactory.TrapeziumProfileDef(_ => { });

            rectangle.ProfileType = IfcProfileTypeEnum.AREA;

            // IFC requires these widths to be positive lengths, so a radius within 0.00001 of zero
            // is written as 1 rather than 0.
            rectangle.TopXDim =
                    coneViewPart.Radius1.NotZero(0.00001) ? coneViewPart.Radius1 : 1;
            rectangle.BottomXDim =
                    coneViewPart.Radius2.NotZero(0.00001) ? coneViewPart.Radius2 : 1;

            rectangle.YDim = coneViewPart.Height;

            rectangle.Position = model.InstanceFactory.Axis2Placement2D(_ => { });

            // Offsetting the profile by half the bottom width moves it to the positive side of the
            // revolution axis, which passes through the local origin.
            rectangle.Position.Location = model.CreatePoint(rectangle.BottomXDim / 2, 0);

            solid.SweptArea = rectangle;

            return new List<IIfcRepresentationItem>() { solid }.AsReadOnly();
        }

        #endregion
    }
}
