/*
 * Builds a viewer scene from the entities of another scene, turned as
 * ArrangementScene.TurnedHalfRound does and wrapped in a new DbSpaceGraphics.
 */
using System;
using Prisarix.ASU.Arrangement;
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Сцена для просмотра расстановки.</summary>
    public static class ViewerScene
    {
        /// <summary>Та же сцена, развёрнутая на пол-оборота.</summary>
        public static IDbGraphic TurnedToCorner(IDbGraphic scene)
        {
            Guard.ThrowIf.Argument.IsNull(scene, nameof(scene));

            // A scene without a GraphicView yields an empty entity array, so the turned scene is
            // then built from no entities.
            return new DbSpaceGraphics(ArrangementScene.TurnedHalfRound(scene.GraphicView?.Entities ?? Array.Empty<IShellEntity>()));
        }
    }
}
