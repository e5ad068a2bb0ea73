/*
 * Models a CAD node that shows supplied shell geometry in 3D under a category layer, with an id
 * and a category kept as persisted properties. SetGraphic converts the rotation basis into three
 * angles and wraps the entities in one graphics view part at the default centre. It assigns the
 * layer to both the part and the node, then writes the part into the node's 3D parts inside a self
 * update. The category also serves as the node's 3D object layer.
 */
using System;

using Prisarix.Graphic.EntityGraphics;
using Prisarix.Acad.ViewParts;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Utils.Geometry;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.Acad.CadGraphicObject
{
    [UgoType(124,
        Text = Localization.CadToolwareLocalizationDictionary.ГрафическийОбъект,
        Version = CadGraphicObject.Version)]
    public sealed class CadGraphicObject :
        AcadNode
    {
        public const int Version = 3;

        [UgoProperty]
        public string GraphicObjectId { get; set; } = string.Empty;

        [UgoProperty]
        public string GraphicObjectCategory { get; set; } = string.Empty;

        public CadGraphicObject(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// Returns the category; the factory also uses the category as the layer name, so for
        /// objects it creates the 3D layer and the node layer agree.
        /// </summary>
        public override string Get3DObjectLayer()
        {
            return GraphicObjectCategory;
        }

        /// <summary>
        /// Write-only; each assignment opens and disposes a data-access scope to push the flag to
        /// the underlying wrapper.
        /// </summary>
        public bool Permanent3DView
        {
            set
            {
                using (var dataAccess = GetDataAccess())
                {
                    dataAccess.Wrapper.Permanent3DMode = value;
                }
            }
        }

        public void SetGraphic(string graphicNameId, 
            AcadSystemLayer layer, 
            IReadOnlyList<IShellEntity> shellEntities,
            double graphicHeight,
            RotationGraphicData rotationData)
        {
            // The height is applied through the centre's 3D height, while the view part's own
            // centre is left at its default.
            SetCenter3DHeight(graphicHeight);
            var angles = AlphaBetaGamaRotation.ConvertFromAxis(rotationData.BasisX, rotationData.BasisY,
                rotationData.BasisZ);
            var viewPart = new GraphicsViewPart(
                false,
                angles.Alpha,
                angles.Beta,
                angles.Gamma)
            {
                Center = default,
                GraphicsEntities = shellEntities
            };
            // A null or empty id leaves the view part's name id unset here; the four-argument
            // overload always passes null and so takes this path.
            if (!string.IsNullOrEmpty(graphicNameId))
                viewPart.GraphicsNameId = graphicNameId;
            viewPart.LayerName = layer.LayerName;
            LayerName = layer.LayerName;
            SetGraphic(new List<IViewPart> { viewPart });
        }

        public void SetGraphic(AcadSystemLayer systemLayer, IReadOnlyList<IShellEntity> shellEntities, 
            double graphicHeight, RotationGraphicData rotationData)
        {
            SetGraphic(null, systemLayer, shellEntities, graphicHeight, rotationData);
        }

        private void SetGraphic(IReadOnlyList<IViewPart> viewParts)
        {
            using (var dataAccess = GetDataAccess())
            {
                // EndUpdate sits in finally so an exception from a view part still closes the
                // update begun here.
                dataAccess.WoCadDraw.BeginUpdate(AcadNodeUpdateMode.Self);
                try
                {
                    foreach (var part in viewParts)
                    {
                        part.SetViewPart(dataAccess.WoCadDraw.Wo3DParts);
                    }
                }
                finally
                {
                    dataAccess.WoCadDraw.EndUpdate();
                }
            }
        }

        protected override bool DoUpdateView => false;
    }
}
