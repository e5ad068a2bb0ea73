/*
 * Supplies the context-menu entries for selected data objects and holds the handlers that act on
 * the DbGraphic instances behind them. GetItems builds one compress entry. Its enabled state comes
 * from IsContainsNotCompressedGraphic, and its click runs OnCompressGraphic, which passes the
 * graphics to CompressGraphic to save each one under a synchronous progress bar. The other
 * handlers pull DbGraphic objects out of the selection and do one of several jobs: write or read
 * mesh files, export OBJ text, render plane projections, or simplify heavy graphics. Some instead
 * replace a graphic's GraphicView with shells that highlight duplicate, upward-visible or border
 * faces; these assign a new view only when at least one shell was produced.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.Graphic.Db.ProjectionTest;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Simplifier;
using Prisarix.Graphic.TriangulatedMesh;
using Prisarix.Graphic.TriangulatedMeshToolkit;
using Prisarix.Kit.ImageContainer;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.UI.ProgressBar;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Images = Prisarix.Data.Images;

namespace Prisarix.Graphic.Db;

public sealed class DbGraphicMenuProvider : IDataTypeContextMenu
{
    /// <summary>
    /// Always returns a one-entry list, whatever the selection. Every selected object must be a
    /// DbGraphic or null, because the Cast inside IsContainsNotCompressedGraphic throws for any
    /// other type.
    /// </summary>
    public List<DataTypeContextMenuItem> GetItems(List<IDataObject> dataObjects)
    {
        var items = new List<DataTypeContextMenuItem>();
        var itemCompress = new DataTypeContextMenuItem("_compressGraphic", PrisarixGraphicLocalizationDictionary.CompressGraphicContextMenuItemText.GetLocalizedString(),
            OnCompressGraphic)
            {
                Enabled = IsContainsNotCompressedGraphic(dataObjects),
                Image = Images.CompressIcon
            };
        items.Add(itemCompress);
        return items;
    }

    /// <summary>
    /// Uses only the folder of the chosen file and writes each DbGraphic as "DbName.mesh" into it.
    /// The typed file name is ignored, File.WriteAllBytes overwrites existing files, and two
    /// graphics with the same DbName end up in one file, the later one winning.
    /// </summary>
    private void OnSerialization(List<IDataObject> objects)
    {
        var dlg = new SaveFileDialog
        {
            Filter = @"Mesh files (*.mesh)|*.mesh",
            CheckFileExists = false
        };

        if (dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
        {
            return;
        }

        var path = Path.GetDirectoryName(dlg.FileName);

        // Path.GetDirectoryName returns null for a root path such as "C:\", so the guard throws
        // instead of combining with null.
        Guard.ThrowIf.Argument.IsNull(path);

        foreach (var dbGraphic in objects.Select(x => x.Object).OfType<DbGraphic>())
        {
            var fileName = PathCombiner.Combine(path, dbGraphic.DbName + ".mesh");

            var bytes = GraphicViewSerializer.Serialize(dbGraphic.GraphicView);

            File.WriteAllBytes(fileName, bytes);
        }
    }

    private void OnDeserialization(List<IDataObject> objects)
    {
        // Only the first DbGraphic in the selection receives the loaded view, and the method
        // returns before any dialog is shown when there is none.
        var dbGraphic = objects.Select(x => x.Object).OfType<DbGraphic>().FirstOrDefault();
        if (dbGraphic is null)
        {
            return;
        }

        var dlg = new OpenFileDialog
        {
            Filter = @"Mesh files (*.mesh)|*.mesh",
            CheckFileExists = true
        };

        if (dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
        {
            return;
        }

        var bytes = File.ReadAllBytes(dlg.FileName);
        var graphic = GraphicViewSerializer.Deserialize(bytes);
        dbGraphic.GraphicView = graphic;
    }


    private void OnProjection(List<IDataObject> objects)
    {
        // GetDbGraphic inspects only the first selected object, so a selection whose first item is
        // not a DbGraphic does nothing here.
        var dbGraphic = GetDbGraphic(objects);
        if (dbGraphic is null)
        {
            return;
        }

        var converter = new DbGraphicToTriangulatedMesh3D(dbGraphic.GraphicView);
        var mesh3Ds = converter.TriangulatedMeshes(true);

        // Image order is fixed: the Z, Y and X planes with externProjection false, then the same
        // three planes with it true.
        var viewModel = new ProjectionWindowViewModel(new ProjectionImages
        {
            Images = new List<System.Windows.Media.ImageSource>
            {
                OnProjection(mesh3Ds, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeZ), false).ToImageSource(),
                OnProjection(mesh3Ds, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeY), false).ToImageSource(),
                OnProjection(mesh3Ds, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeX), false).ToImageSource(),
                OnProjection(mesh3Ds, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeZ), true).ToImageSource(),
                OnProjection(mesh3Ds, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeY), true).ToImageSource(),
                OnProjection(mesh3Ds, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeX), true).ToImageSource()
            }
        });
        ProjectionWindow window = new (viewModel);
        window.ShowDialog();
    }

    /// <summary>
    /// For each shell it keeps the shell's vertices and color but only its duplicate faces. Shells
    /// without duplicates are dropped, and if no shell has any, the current view stays as it is.
    /// </summary>
    private void OnShowDuplicateFaces(List<IDataObject> objects)
    {
        var dbGraphic = objects.Select(x => x.Object).OfType<DbGraphic>().FirstOrDefault();
        if (dbGraphic is null)
        {
            return;
        }

        var graphic = dbGraphic.GraphicView;

        var newShells = new List<IShellEntity>();

        foreach (var shell in graphic.Entities)
        {
            var duplicateFaceFinder = new TriangulatedMeshFaceDuplicatorFinder(shell.Mesh.Faces);
            var duplicateFaces = duplicateFaceFinder.DuplicateFaces;
            if (duplicateFaces.Count > 0)
            {
                ShellEntity newShell = new (new Mesh(shell.Mesh.Verticies, duplicateFaces), shell.Color);
                newShells.Add(newShell);
            }
        }

        if (newShells.Count > 0)
        {
            GraphicView newGraphicView = new (newShells);
            dbGraphic.GraphicView = newGraphicView;
        }
    }

    /// <summary>
    /// A null list is accepted and treated like an empty selection through the null-conditional
    /// chain.
    /// </summary>
    private void OnShowUpFaces(List<IDataObject>? objects)
    {
        var dbGraphic = objects?.Select(x => x.Object).OfType<DbGraphic>().FirstOrDefault();
        if (dbGraphic is null)
        {
            return;
        }

        var converter = new DbGraphicToTriangulatedMesh3D(dbGraphic.GraphicView);
        var meshes = converter.TriangulatedMeshes(true);
        var newShells = new List<IShellEntity>();
        foreach (var mesh in meshes)
        {
            var visibleFacesFinder = new VisibleFacesInTriangulatedMesh(mesh, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeZ));
            // VisibleFaces is a flat list of triangle index triples, while Mesh expects each face
            // prefixed by its vertex count. So [4,5,6,7,8,9] becomes [3,4,5,6,3,7,8,9].
            var faces = visibleFacesFinder.VisibleFaces;
            var newFaces = new List<int>();
            // Assumes the count is a multiple of three; a trailing partial triple would index past
            // the end.
            for (var i = 0; i < faces.Count; i += 3)
            {
                newFaces.Add(3);
                newFaces.Add(faces[i]);
                newFaces.Add(faces[i + 1]);
                newFaces.Add(faces[i + 2]);
            }

            // Every mesh yields a blue shell, even one with no visible faces, so the view is
            // replaced whenever the converter returned any mesh.
            newShells.Add(new ShellEntity(new Mesh(mesh.Vertices, newFaces), new EntityColor(0, 0, 255)));
        }

        if (newShells.Count > 0)
        {
            GraphicView newGraphicView = new (newShells);
            dbGraphic.GraphicView = newGraphicView;
        }
    }

    /// <summary>
    /// Splits each mesh's triangles into two shells: triangles with a side on any visible border
    /// edge go to a red shell, all others to a blue one. Empty groups add no shell.
    /// </summary>
    private void OnShowUpSingleEdgeFaces(List<IDataObject> objects)
    {
        var dbGraphic = objects.Select(x => x.Object).OfType<DbGraphic>().FirstOrDefault();
        if (dbGraphic is null)
        {
            return;
        }

        var converter = new DbGraphicToTriangulatedMesh3D(dbGraphic.GraphicView);
        var meshes = converter.TriangulatedMeshes(true);
        var newShells = new List<IShellEntity>();
        foreach (var mesh in meshes)
        {
            var visibleBorderEdgesFinder = new VisibleBorderEdgesInTriangulatedMesh(mesh, new Geometry.Plane3D(Utils.Point3d.Point3d.AxeZ));
            var edges = visibleBorderEdgesFinder.BorderEdges;
            List<int> newFaces = [];
            List<int> newEdges = [];
            // TriangulatedMesh3D faces are plain triples without a count prefix, hence the step of
            // three; the new lists add the prefix Mesh needs.
            for (var i = 0; i < mesh.Faces.Count; i += 3)
            {
                // Tests every edge against every triangle, so the cost grows with triangles times
                // border edges.
                if (edges.Any(edge => IsBorderEdge(edge, mesh.Faces[i], mesh.Faces[i + 1], mesh.Faces[i + 2])))
                {
                    newEdges.Add(3);
                    newEdges.Add(mesh.Faces[i]);
                    newEdges.Add(mesh.Faces[i + 1]);
                    newEdges.Add(mesh.Faces[i + 2]);
                }
                else
                {
                    newFaces.Add(3);
                    newFaces.Add(mesh.Faces[i]);
                    newFaces.Add(mesh.Faces[i + 1]);
                    newFaces.Add(mesh.Faces[i + 2]);
                }
            }

            if (newFaces.Count > 0)
            {
                newShells.Add(new ShellEntity(new Mesh(mesh.Vertices, newFaces), new EntityColor(0, 0, 255)));
            }

            if (newEdges.Count > 0)
            {
                newShells.Add(new ShellEntity(new Mesh(mesh.Vertices, newEdges), new EntityColor(255, 0, 0)));
            }
        }
        if (newShells.Count > 0)
        {
            GraphicView newGraphicView = new (newShells);
            dbGraphic.GraphicView = newGraphicView;
        }
    }

    /// <summary>
    /// Checks the three sides in the order 1-2, 2-3, 3-1 and stops at the first match.
    /// </summary>
    private bool IsBorderEdge(TopologyMeshEdge edge, int ind1, int ind2, int ind3)
    {
        if (IsBorderEdge(edge, ind1, ind2))
        {
            return true;
        }

        if (IsBorderEdge(edge, ind2, ind3))
        {
            return true;
        }

        if (IsBorderEdge(edge, ind3, ind1))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sorts the pair so both windings match an edge stored smallest index first. A side (7,3)
    /// becomes (3,7) and matches an edge with FirstIndex 3 and SecondIndex 7, but not one stored as
    /// 7,3.
    /// </summary>
    private bool IsBorderEdge(TopologyMeshEdge edge, int ind1, int ind2)
    {
        var faceInd1 = Math.Min(ind1, ind2);
        var faceInd2 = Math.Max(ind1, ind2);

        return edge.FirstIndex == faceInd1 && edge.SecondIndex == faceInd2;
    }

    private void OnCompressGraphic(List<IDataObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // Cast throws if any object is not a DbGraphic; null objects pass through and are skipped
        // in CompressGraphic.
        DbGraphic[] dbGraphics = objects.Select(o => o.Object).Cast<DbGraphic>().ToArray();
        // An empty selection shows neither the progress bar nor the final message.
        if (dbGraphics.Length > 0)
        {
            CompressGraphic(dbGraphics);
        }
    }

    /// <summary>
    /// Runs SaveChanges on each graphic whose view exists and is not GZip-compressed.
    /// ProgressMaximum is the full count but ProgressValue rises only for saved graphics, so with 5
    /// selected and 2 already compressed the bar stops at 3 of 5.
    /// </summary>
    private static void CompressGraphic(IReadOnlyCollection<DbGraphic> dbGraphics)
    {
        var header = PrisarixGraphicLocalizationDictionary.CompressGraphicContextMenuItemHeaderText.GetLocalizedString();
        ProgressShowerCreator.CreateSynchronousInstance(new ProgressBarOptions
        {
            HeaderText = header,
            ProgressMaximum = dbGraphics.Count
        }).Start(state =>
        {
            foreach (var dbGraphic in dbGraphics)
            {
                var graphic = dbGraphic?.GraphicView;
                if (graphic != null && graphic.CompressionMethod != CompressionMethod.GZip)
                {
                    state.ProgressText = dbGraphic!.DbName;
                    dbGraphic.SaveChanges();
                    state.ProgressValue++;
                }
            }
        });
        // The message is formatted with the total number selected, including graphics that were
        // skipped.
        var message = PrisarixGraphicLocalizationDictionary.CompressGraphicContextMenuItemFinalMessage.GetLocalizedString();
        CwPlatform.ResolveNotNull<IMessageBox>().Show(
            string.Format(message, dbGraphics.Count),
            header);
    }

    /// <summary>
    /// Returns true at the first graphic whose view is non-null and not GZip. An empty list, null
    /// objects or null views, or all-GZip views give false.
    /// </summary>
    private bool IsContainsNotCompressedGraphic(List<IDataObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        foreach (DbGraphic dbGraphic in objects.Select(o => o.Object).Cast<DbGraphic>())
        {
            var graphic = dbGraphic?.GraphicView;
            if (graphic != null && graphic.CompressionMethod != CompressionMethod.GZip)
            {
                return true;
            }
        }

        return false;
    }

    private void OnDecimateGraphic(List<IDataObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        // WhereNotNull drops null objects after the Cast, which still throws for non-DbGraphic
        // objects.
        IEnumerable<DbGraphic> dbGraphics = objects.Select(o => o.Object).Cast<DbGraphic>().WhereNotNull();

        IGraphicViewSimplifyTool simplifyTool = CwPlatform.ResolveNotNull<IGraphicViewSimplifyTool>();

        foreach (var dbGraphic in dbGraphics)
        {
            // Strict threshold: a graphic with exactly 2000 vertices is left alone, while one with
            // 2001 is simplified and saved.
            if (dbGraphic.NumberOfVertices > 2000)
            {
                // A missing view is simplified as an empty GraphicView, so the tool never receives
                // null.
                dbGraphic.GraphicView = simplifyTool.Simplify(dbGraphic.GraphicView ?? new GraphicView([]));
                dbGraphic.SaveChanges();
            }
        }
    }

    /// <summary>
    /// Writes one "DbName.obj" per DbGraphic into the chosen folder, concatenating all shells with
    /// face indices shifted past the vertices of earlier shells.
    /// </summary>
    private void OnExportObjGraphic(List<IDataObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        var dlg = new SaveFileDialog
        {
            Filter = @"Obj files (*.obj)|*.obj",
            CheckFileExists = false
        };

        if (dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>()) != DialogResult.OK)
        {
            return;
        }

        var path = Path.GetDirectoryName(dlg.FileName);

        Guard.ThrowIf.Argument.IsNull(path);

        foreach (var dbGraphic in objects.Select(x => x.Object).OfType<DbGraphic>())
        {
            var fileName = PathCombiner.Combine(path, dbGraphic.DbName + ".obj");

            // The false argument truncates any existing file of that name instead of appending to
            // it.
            using var writer = new StreamWriter(fileName, false, Encoding.UTF8);

            StringBuilder contents = new ();

            var shells = dbGraphic.GraphicView?.Entities ?? Enumerable.Empty<IShellEntity>();

            var shellInd = 1;
            // Counts vertices already written by earlier shells, because OBJ face indices are
            // 1-based and global across the file. If shell 1 has 4 vertices, local index 0 in
            // shell 2 becomes 4 + 0 + 1 = 5.
            var commonIndex = 0;
            foreach (var shellEntity in shells)
            {
                // D3 pads the shell number, so the first shell is marked "# Shell 001".
                contents.AppendLine($"# Shell {shellInd:D3}");
                shellInd++;
                var verticies = shellEntity?.Mesh.Verticies.ToList() ?? new List<Utils.Point3d.Point3d>();
                var indicates = shellEntity?.Mesh.Faces.ToList() ?? new List<int>();
                foreach (var point3d in verticies)
                {
                    // Invariant culture keeps a dot as the decimal separator, which OBJ readers
                    // require regardless of the user's locale.
                    contents.AppendLine($"v {point3d.X.ToString(CultureInfo.InvariantCulture)} {point3d.Y.ToString(CultureInfo.InvariantCulture)} {point3d.Z.ToString(CultureInfo.InvariantCulture)}");
                }

                // Faces are count-prefixed: each entry gives how many indices follow. For the
                // first shell, [3,0,1,2] emits "f 1 2 3".
                for (var i = 0; i < indicates.Count;)
                {
                    var lineCount = indicates[i++];
                    // If the declared count would run past the list, the rest of this shell's
                    // faces is abandoned rather than read out of range.
                    if (i + lineCount > indicates.Count)
                    {
                        break;
                    }
                    var indexes = new List<int>();
                    for (var j = 0; j < lineCount; j++)
                    {
                        indexes.Add(commonIndex + indicates[i++] + 1);
                    }
                    contents.AppendLine("f " + string.Join(" ", indexes));
                }
                commonIndex += verticies.Count;
            }

            // The whole file text is built in memory first and written in one call; the using
            // declaration closes the writer at the end of each loop pass.
            writer.Write(contents);
        }
    }

    /// <summary>
    /// Builds a projection of all meshes onto the plane; externProjection selects between the two
    /// rendering modes used by the six images.
    /// </summary>
    private IImageSource OnProjection(IReadOnlyList<TriangulatedMesh3D> meshes, Geometry.Plane3D plane, bool externProjection)
    {
        GraphicProjectionToPlane projection = new (meshes, plane, externProjection);
        return projection.PropertyGridImage;
    }

    /// <summary>
    /// Returns null when the list is empty, the first object is null, or it is not a DbGraphic;
    /// later items are never examined.
    /// </summary>
    private DbGraphic? GetDbGraphic(IReadOnlyCollection<IDataObject> objects) => objects.FirstOrDefault()?.Object as DbGraphic;
}
