/*
 * Loads a .3ds model and turns it into a graphic view. LoadFrom3DsFile opens the file as a stream
 * and passes it to an Autodesk 3ds importer. If import throws, the user sees a localized error box
 * and a null scene flows on. ProcessScene makes one colored ShellEntity per mesh that has
 * positions, then wraps them all in a GraphicView turned a quarter turn about the X axis.
 */
using Nexus.Graphics.Colors;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;
using Meshellator;
using Meshellator.Importers.Autodesk3ds;
using Scene = Meshellator.Scene;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.Common.ValueObjects.Geometry.Projection;

namespace Prisarix.Graphic.Services
{
    public class GraphicImportService
    {

        /// <summary>
        /// Загрузка из формата .3ds
        /// </summary>
        /// <param name="name">Полный путь и имя файла</param>
        /// <returns></returns>
        public static IGraphicView LoadFrom3DsFile(string name)
        {
            var importer = new Autodesk3dsImporter();
            return ProcessScene(ImportFile(importer, name));
        }
        internal static IGraphicView ProcessScene(Scene scene)
        {
            // A null scene means ImportFile already reported the failure, so null is passed back
            // to the caller with no second message.
            if (scene == null)
                return null;
            var shellEntities = new List<ShellEntity>();
            // Meshes with no positions are skipped and produce no shell.
            foreach (Meshellator.Mesh m in scene.Meshes.Where(m => m.Positions.Count > 0))
            {
                // Each index becomes its own point, so shared vertices repeat: indices
                // [0,1,2,2,1,3] give six points in face order.
                var points = m.Indices.Select(t => ConvertPoint(m.Positions[t])).ToList();
                ColorRgbF color = m.Material.DiffuseColor;
                // Only the diffuse color is used, and alpha is always 1.
                var col = new EntityColor(color.R, color.G, color.B, 1);
                var mesh = MeshFactory.CreateFrom3PointsFaces(points);
                shellEntities.Add(new ShellEntity(mesh, col));
            }

            var view = new GraphicView(shellEntities.AsReadOnly());
            // The rotated view is returned, not the unrotated one built on the line above.
            return view.Rotate(new Point3d(1, 0, 0), Math.PI / 2);
        }

        internal static Point3d ConvertPoint(Nexus.Point3D p) => new(p.X,p.Y,p.Z);

        private static Scene ImportFile(IAssetImporter importer, string file)
        {
            try
            {
                // The using block closes the stream before the imported scene is returned.
                using (var stream = File.OpenRead(file))
                {
                    return importer.ImportFile(stream, file);
                }
            }
            catch (Exception)
            {
                // Any exception, including a missing or unreadable file, ends here, is shown to
                // the user and becomes null.
                string message = PrisarixGraphicLocalizationDictionary.НеУдалосьЗагрузитьМодель.GetLocalizedString();
                string caption = PlatformLocalizationDictionary.Ошибка.GetLocalizedString();
                WinMessageBox.Show(message, caption);
                return null;
            }
        }
    }
}
