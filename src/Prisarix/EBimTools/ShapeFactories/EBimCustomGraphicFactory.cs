/*
 * Converts a graphics view part made of several meshes into one custom graphic. Each entity's mesh
 * becomes an EBim mesh paired with that entity's colour, and the whole set shares the view part's
 * center and its three rotation angles, read as radians.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Prisarix.ValueObjects.Common;
using Prisarix.Acad.ViewParts;
using Prisarix.EBimTools.Extensions;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.Guard;
using Prisarix.Utils;

namespace Prisarix.EBimTools.ShapeFactories
{
    /// <inheritdoc />
    [Component]
    public sealed class EBimCustomGraphicFactory : IEBimGraphicFactory<GraphicsViewPart, EBimCustomGraphic>
    {
        #region IEBimGraphicFactory Members

        public EBimCustomGraphic Create([NotNull] GraphicsViewPart graphicsViewPart, Color layerColor)
        {
            ThrowIf.Argument.IsNull(graphicsViewPart, nameof(graphicsViewPart));

            var shellEntities = new List<ShellEntity>();
            foreach (var entity in graphicsViewPart.GraphicsEntities)
            {
                // Entities marked by layer take layerColor and the rest convert their own colour,
                // so one graphic can mix both.
                var color = entity.Color.IsByLayer ? layerColor : entity.Color.Color.ToRBimColor();
                shellEntities.Add(new ShellEntity(entity.Mesh.ToEBimMesh(), color));
            }

            var rotationAngles = new RotationAngles(
                Angle.FromRadians(graphicsViewPart.AlphaRot),
                Angle.FromRadians(graphicsViewPart.BetaRot),
                Angle.FromRadians(graphicsViewPart.GammaRot));

            // layerColor reaches the result only through by-layer entities, and an empty entity
            // list gives a graphic with no shells.
            return new EBimCustomGraphic(shellEntities, graphicsViewPart.Center.ToPosition3DFromMm(), rotationAngles);
        }

        #endregion
    }
}
