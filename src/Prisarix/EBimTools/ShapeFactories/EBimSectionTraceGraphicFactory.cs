/*
 * Builds a section trace graphic by pairing a 2D profile with the view part's curve points. The
 * constructor indexes the injected profile caches by the section item type named in their
 * attribute. Create picks the cache for the section item's runtime type and calls its Create
 * through reflection, passing the section, the AlphaRot angle and layerColor. When no cache
 * matches, Create falls back to a fixed default circle.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimTools.Extensions;
using Prisarix.Extensions;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimTools.ProfileFactories.CachedFactories;
using Prisarix.Geometry.Objects;
using Prisarix.Guard;
using Prisarix.Utils;
using Prisarix.ValueObjects.Common;

namespace Prisarix.EBimTools.ShapeFactories
{
    /// <inheritdoc />
    [Component]
    public sealed class EBimSectionTraceGraphicFactory : IEBimGraphicFactory<SectionTraceViewPart, EBimSectionTraceGraphic>
    {
        #region Constructors

        /// <summary>
        /// Caches without the attribute are skipped. If two caches name the same section type,
        /// Dictionary.Add throws and the constructor fails.
        /// </summary>
        public EBimSectionTraceGraphicFactory([NotNull] IReadOnlyList<IEBimProfileCachedFactory> factories)
        {
            ThrowIf.Argument.IsNull(factories, nameof(factories));

            foreach (var factory in factories)
            {
                var attribute = factory.GetType().GetCustomAttribute<EBimProfileFactoryAttribute>();
                if (attribute != null)
                {
                    _profileFactories.Add(attribute.Type, factory);
                }
            }
        }

        #endregion

        #region IEBimGraphicFactory Members

        public EBimSectionTraceGraphic Create(SectionTraceViewPart sectionTraceViewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(sectionTraceViewPart, nameof(sectionTraceViewPart));

            IEBimProfile profile = null;
            // Matching uses the exact runtime type, so a subclass of a registered section item
            // type finds no factory and gets the default profile.
            if (_profileFactories.TryGetValue(sectionTraceViewPart.SectionItem.GetType(), out var profileFactory))
            {
                // Create is looked up by name on the concrete type. Renaming it in
                // EBimProfileCachedFactory breaks this call, and an overload named Create would
                // make GetMethod throw AmbiguousMatchException.
                var method = profileFactory.GetType().GetMethod("Create") ?? throw new Exception();
                // The argument array must match Create's parameters in order and type: the section
                // item, the rotation as an Angle built from radians, then the colour. Exceptions
                // thrown by the inner factory arrive wrapped in TargetInvocationException.
                profile = method.Invoke(profileFactory, new object[]
                {
                    sectionTraceViewPart.SectionItem,
                    Angle.FromRadians(sectionTraceViewPart.AlphaRot),
                    layerColor
                }) as IEBimProfile;
            }

            // This fallback covers both an unregistered section type and a factory that returned
            // null.
            profile ??= GetDefaultProfile();

            // Curve points keep their order and are converted from millimetres; an empty list
            // passes through as an empty list.
            var points = sectionTraceViewPart.CurvePoints
                .Select(point => point.ToPosition3DFromMm())
                .ToList();

            return new EBimSectionTraceGraphic(profile, points);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns a 50 mm circle at Position2D.Zero with a fixed colour, so the fallback does not
        /// follow layerColor.
        /// </summary>
        private static IEBimProfile GetDefaultProfile()
        {
            var color = new Color(128, 128, 128, 0);
            return new EBimCircleProfile(Position2D.Zero, Distance.FromMm(50), color);
        }

        #endregion

        #region Instance fields

        private readonly Dictionary<Type, IEBimProfileCachedFactory> _profileFactories = new Dictionary<Type, IEBimProfileCachedFactory>();

        #endregion
    }
}
