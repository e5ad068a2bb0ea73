/*
 * Loads an IFC file with Xbim, triangulates it once, and converts entities into coloured shell
 * meshes and spaces into contour views in millimetres. The constructor has to run in order: it
 * opens the store, builds the 3D context from it, and then reads per-product colour maps from the
 * context's shape instances. Products get one mesh per surface style from the context, and other
 * entities get a single mesh from the geometry store. Each mesh takes its style's rendering colour
 * or else the product's mapped colour. Meshes are flattened to unindexed triangles and scaled by
 * the model's length-to-millimetre factor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils.Point3d;
using Xbim.Common;
using Xbim.Common.Geometry;
using Xbim.Common.XbimExtensions;
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.ModelGeometry.Scene;

namespace Prisarix.Graphic.Services;

/// <summary>
/// IfcImporter
/// </summary>
[PublicAPI, Service]
public sealed class IfcImporter: IDisposable, IIfcImporter
{
    #region private readonly properties
    /// <summary>
    /// Модель
    /// </summary>
    private readonly IfcStore _xbimModel;
    /// <summary>
    /// для получения цвета
    /// </summary>
    private readonly Xbim3DModelContext _xbim3DModelContext;
    /// <summary>
    /// Maps a product entity label to the colour map of the first styled shape instance found for
    /// that product, and is filled once in the constructor.
    /// </summary>
    private readonly Dictionary<int, XbimColourMap> _colourMaps;

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="filePath">Путь к файлу</param>
    public IfcImporter(string filePath)
    {
        Guard.ThrowIf.Argument.IsNull(filePath);

        // Order matters because the context needs the opened store, and the colour maps read both
        // the store's styles and the context's shape instances.
        _xbimModel = CreateModel(filePath);
        _xbim3DModelContext = CreateContext();
        _colourMaps = CreateColorMaps();
    }
        
    #endregion

    #region Implementation of IDisposable

    /// <summary>
    /// Выполняет определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.
    /// </summary>
    public void Dispose() 
        => _xbimModel.Dispose();

    #endregion

    #region Implementation of IIfcImporter

    /// <inheritdoc cref="IIfcImporter.Entities"/>
    public IEnumerable<IPersistEntity> Entities()
        => _xbimModel.Instances.OfType<IPersistEntity>().Where(ValidRealEntity).ToList();

    /// <inheritdoc cref="IIfcImporter.Spaces"/>
    public IEnumerable<IIfcSpace> Spaces()
        => _xbimModel.Instances.OfType<IIfcSpace>().ToList();

    private bool ValidRealEntity(IPersistEntity entity)
    {
        //needed for correct visualization with this importer:
        if (entity is IIfcOpeningElement) return false;
        // Spaces are left out here because they are read separately through Spaces and
        // ToSpaceView.
        if (entity is IIfcSpace) return false;

        return true;
    }

    /// <inheritdoc cref="IIfcImporter.ToShellEntities"/>
    public IEnumerable<IShellEntity> ToShellEntities(IPersistEntity entity)
    {
        Guard.ThrowIf.Argument.IsNull(entity);

        // Products yield one mesh per surface style, and other entities yield at most one combined
        // mesh.
        IReadOnlyList<IfcMeshData> meshes = GetEntityGeometry(entity);

        // Entities with no triangles produce no shells, so the import service skips them.
        if (meshes.IsEmpty())
            return Enumerable.Empty<IShellEntity>();

        // This product-level colour is used for any mesh whose own style has no surface colour,
        // and becomes a default EntityColor when the product had no colour entry.
        XbimColour? color = GetColor(entity);
        EntityColor mapColor = color is null 
            ? new EntityColor() 
            : ConvertColor(color);

        var list = new List<IShellEntity>();

        foreach (IfcMeshData ifcMesh in meshes)
        {
            // Each style group becomes its own shell, so differently coloured parts keep their
            // colours.
            IMesh mesh = GetMesh(ifcMesh.Mesh);
            list.Add(new ShellEntity(mesh, ConvertColor(ifcMesh, mapColor)));
        }

        return list;
    }

    /// <inheritdoc cref="IIfcImporter.ToSpaceView"/>
    public IIfcSpaceView ToSpaceView(IIfcSpace space)
    {
        string name = space.Name.ToString();
        string longName = space.LongName.ToString();
        string globalId = space.GlobalId.ToString();

        // The first decomposing relation gives the parent. Only a storey yields elevation and
        // names, and its own parent supplies the building name when that parent is an IfcBuilding.
        var storey = GetSpatialStructuralElementParent(space) as IIfcBuildingStorey;

        double elevationStorey = 0;
        string storeyName = String.Empty;
        string buildingName = String.Empty;
        if (storey is not null)
        {
            // A missing elevation counts as zero.
            elevationStorey = storey.Elevation ?? 0;
            storeyName = storey.Name.ToString();
            
            if (GetSpatialStructuralElementParent(storey) is IIfcBuilding building)
                buildingName = building.Name.ToString();
        }

        IReadOnlyList<IfcMeshData> meshes = GetEntityGeometry(space);

        // Contour extraction needs exactly one mesh, so a space with none or with several styled
        // parts gets an empty contour and zero height but keeps its storey data.
        if (meshes.Count != 1)
            return new IfcSpaceView(globalId, name, longName, new List<Point3d>(), 0)
            {
                ElevationStorey = elevationStorey,
                StoreyName = storeyName,
                BuildingName = buildingName
            };

        IfcMeshData mesh = meshes[0];
        var extractor = new IfcSpaceGeometryExtractor(space, mesh);
        // Contour points, height and elevation are converted from model units to millimetres; for
        // example, a model in metres has factor 1000, so a height of 2.8 becomes 2800.
        double toMmScaleFactor = ToMmScaleFactor;
        return new IfcSpaceView(
                                globalId, name, longName,
                                extractor.GetContour().Select(p => p * toMmScaleFactor).ToList(),
                                extractor.GetHeight() * toMmScaleFactor)
        {
            ElevationStorey = elevationStorey * toMmScaleFactor,
            StoreyName = storeyName,
            BuildingName = buildingName
        };
    }

    /// <summary>
    /// Returns the relating object of the first Decomposes relation, or null when there is none.
    /// </summary>
    private IIfcObjectDefinition? GetSpatialStructuralElementParent(IIfcSpatialStructureElement spatialStructureElement)
        => spatialStructureElement.Decomposes?.FirstOrDefault()?
                                  .RelatingObject;

    private EntityColor ConvertColor(IfcMeshData ifcMesh, EntityColor mapColor)
    {
        // A mesh's own surface colour overrides the product colour, and channels that cannot be
        // read as numbers default to 1.
        if (ifcMesh.RenderStyle?.SurfaceColour is not null)
        {
            double red = ToDouble(ifcMesh.RenderStyle.SurfaceColour?.Red.Value) ?? 1;
            double green = ToDouble(ifcMesh.RenderStyle.SurfaceColour?.Green.Value) ?? 1;
            double blue = ToDouble(ifcMesh.RenderStyle.SurfaceColour?.Blue.Value) ?? 1;
            // Alpha is the complement of transparency: transparency 0.3 gives alpha 0.7, and
            // missing transparency gives an opaque 1.
            return new EntityColor(red, green, blue, 1 - (ToDouble(ifcMesh.RenderStyle.Transparency?.Value) ?? 0));
        }

        return mapColor;
    }

    /// <summary>
    /// Accepts a double, a float or a parseable string, and any other value yields null so the
    /// caller's default applies.
    /// </summary>
    private double? ToDouble(object? value)
    {
        if (value is null)
            return null;

        if (value is double d)
            return d;

        if (value is float f)
            return f;

        if (value is string s && Double.TryParse(s, out double res))
            return res;

        return null;
    }

    #endregion

    /// <summary>
    /// Opens the file as an IfcStore and passes credentials that name this application as the
    /// model's editor.
    /// </summary>
    private static IfcStore CreateModel(string filePath)
    {
        var credentials = new XbimEditorCredentials
        {
            ApplicationDevelopersName = "Prisarix",
            ApplicationFullName = "Prisarix BIM",
            ApplicationIdentifier = "No",
            ApplicationVersion = "1.0",
            EditorsFamilyName = "ImporterGraphicToDatabase",
            EditorsGivenName = "ImporterGraphicToDatabase",
            EditorsOrganisationName = "ImporterGraphicToDatabase"
        };

        return IfcStore.Open(filePath, credentials);
    }

    /// <summary>
    /// Converts model length units to millimetres: metres give 1 × 1000 = 1000, and millimetres
    /// give 0.001 × 1000 = 1.
    /// </summary>
    private double ToMmScaleFactor => _xbimModel.ModelFactors.LengthToMetresConversionFactor * 1000;

    private Xbim3DModelContext CreateContext()
    {
        var context = new Xbim3DModelContext(_xbimModel) {  };
        // Triangulates the model's geometry, which is where the shape instances and shape geometry
        // read later come from.
        context.CreateContext();

        return context;
    }

    private Dictionary<int, XbimColourMap> CreateColorMaps()
    {
        // colorDictionary is the result keyed by product label, while colorMaps is a working
        // lookup keyed by surface style label.
        var colorDictionary = new Dictionary<int, XbimColourMap>();
        
        var defaultColor = new XbimColourMap();
        var colorMaps = new Dictionary<int, XbimColourMap>();

        foreach (var surfaceStyle in _xbimModel.Instances.OfType<IIfcSurfaceStyle>())
        {
            XbimColourMap map = defaultColor;
            // A style that Xbim cannot turn into a texture keeps the empty default map instead of
            // stopping the import.
            try
            {
                map = XbimTexture.Create(surfaceStyle).ColourMap;
            }
            catch (Exception) { }

            colorMaps.Add(surfaceStyle.EntityLabel, map);
        }

        foreach (XbimShapeInstance shape in _xbim3DModelContext.ShapeInstances())
        {
            if(shape is null) continue;
            int entityLabel = shape.IfcProductLabel;
            // Only the first shape instance seen for a product decides its colour map; for
            // example, with shapes styled 12 and then 15, style 12 wins.
            if(colorDictionary.ContainsKey(entityLabel)) continue;
                
            // Shapes whose style label is not a known surface style get the default map.
            colorDictionary.Add(entityLabel,
                                colorMaps.ContainsKey(shape.StyleLabel)
                                    ? colorMaps[shape.StyleLabel]
                                    : defaultColor);
        }

        return colorDictionary;
    }

    /// <summary>
    /// Prefers the colour entry named after the entity's runtime type name, and otherwise takes the
    /// first colour in the map.
    /// </summary>
    private XbimColour? GetColor(IPersistEntity entityLabel)
    {
        if (!_colourMaps.ContainsKey(entityLabel.EntityLabel))
            return null;

        XbimColourMap colourMap = _colourMaps[entityLabel.EntityLabel];
        if (colourMap.Contains(entityLabel.GetType().Name))
            return colourMap[entityLabel.GetType().Name];

        return colourMap.FirstOrDefault();
    }

    /// <summary>
    /// Pairs a combined mesh with the rendering style of the surface style it was grouped under.
    /// RenderStyle stays null for non-product geometry, so ConvertColor falls back to the product
    /// colour.
    /// </summary>
    internal sealed class IfcMeshData
    {
        public IfcMeshData(XbimMeshGeometry3D mesh) 
            => Mesh = mesh;

        public IfcMeshData(XbimMeshGeometry3D mesh, IIfcSurfaceStyleRendering renderStyle) 
        { 
            Mesh = mesh;
            RenderStyle = renderStyle;
        }

        public XbimMeshGeometry3D Mesh { get; }

        public IIfcSurfaceStyleRendering? RenderStyle { get; }
    }

    private IReadOnlyList<IfcMeshData> GetEntityGeometry(IPersistEntity entity)
    {
        if (entity is IIfcProduct product)
            return GetGeometryOfProduct(product);

        return GetGeometryByXBimGetMesh(entity);
    }

    /// <summary>
    /// For non-products, reads the geometry store directly and merges into one mesh only the shape
    /// instances of the OpeningsAndAdditionsExcluded representation.
    /// </summary>
    private IReadOnlyList<IfcMeshData> GetGeometryByXBimGetMesh(IPersistEntity entity)
    {
        var meshes = new List<IfcMeshData>();
        
        var mesh = new XbimMeshGeometry3D();
        mesh.BeginUpdate();
        using (var store = entity.Model.GeometryStore)
        {
            using (IGeometryStoreReader reader = store.BeginRead())
            {
                foreach (XbimShapeInstance shape in reader.ShapeInstancesOfEntity(entity)
                                                          .Where(
                                                              x => x.RepresentationType
                                                                   == XbimGeometryRepresentationType.OpeningsAndAdditionsExcluded)
                                                          .ToList())
                {
                    mesh.Add( GetShapeGeometry(shape) );;
                    
                }
            }
        }

        mesh.EndUpdate();
        // Yields an empty list when nothing was triangulated, and otherwise a single entry with no
        // render style.
        if( mesh.TriangleIndexCount > 0)
            meshes.Add(new (mesh));
        return meshes;
    }

    private IReadOnlyList<IfcMeshData> GetGeometryOfProduct(IIfcProduct product)
    {
        var meshes = new List<IfcMeshData>();
        
        // Groups the product's shape instances by style label, and each group becomes one mesh.
        Dictionary<int, List<XbimShapeInstance>> dict = BuildStyleDictionary(product, _xbim3DModelContext);
        foreach (KeyValuePair<int, List<XbimShapeInstance>> pair in dict)
        {
            var mesh = new XbimMeshGeometry3D();

            // The style label is looked up as a model instance; if it is not an IfcSurfaceStyle,
            // the rendering is null and the product colour is used.
            IIfcSurfaceStyle? surfaceStyle = _xbimModel.Instances[pair.Key] as IIfcSurfaceStyle;
            IIfcSurfaceStyleRendering? rendering = surfaceStyle
               ?.Styles.OfType<IIfcSurfaceStyleRendering>()
                .FirstOrDefault();
            foreach (XbimShapeInstance shapeInstance in pair.Value)
            {
                mesh.Add( GetShapeGeometry(shapeInstance) );
            }

            // Groups whose shapes add no triangles are dropped.
            if( mesh.TriangleIndexCount > 0)
                meshes.Add(new (mesh, rendering));
        }
        return meshes;
    }

    private XbimMeshGeometry3D GetShapeGeometry(XbimShapeInstance shapeInstance)
    {
        // The shape data holds the serialized triangulation in local coordinates, and the instance
        // transformation then places it in the model.
        using var memoryStream = new MemoryStream(_xbim3DModelContext.ShapeGeometry(shapeInstance).ShapeData);
        using var reader = new BinaryReader(memoryStream);
        XbimShapeTriangulation shapeTriangulation = reader.ReadShapeTriangulation();
        return ToMesh(shapeTriangulation.Transform(shapeInstance.Transformation));
    }

    /// <summary>
    /// Copies the vertices as they are and concatenates every face's indices, so the indices still
    /// refer to this triangulation's own vertex list.
    /// </summary>
    private XbimMeshGeometry3D ToMesh(XbimShapeTriangulation shapeTriangulation)
    {
        var result = new XbimMeshGeometry3D();
        result.Positions.AddRange(shapeTriangulation.Vertices);
        foreach (XbimFaceTriangulation faceTriangulation in shapeTriangulation.Faces)
        {
            IList<int> indices = faceTriangulation.Indices;
            result.TriangleIndices.AddRange(indices);
        }
        
        return result;
    }

    private static Dictionary<int, List<XbimShapeInstance>> BuildStyleDictionary(IIfcProduct entity, Xbim3DModelContext xbim3DmodelContext)
    {
        var styleDictionary = new Dictionary<int, List<XbimShapeInstance>>();
        // Leaves out instances of the OpeningsAndAdditionsOnly representation and groups the rest
        // by StyleLabel in the order they are met.
        xbim3DmodelContext.ShapeInstancesOf(entity).Where(s => s.RepresentationType != XbimGeometryRepresentationType.OpeningsAndAdditionsOnly).ToList().ForEach(part =>
        {
            if (styleDictionary.TryGetValue(part.StyleLabel, out List<XbimShapeInstance>? styles))
                styles.Add(part);
            else
            {
                styles = new List<XbimShapeInstance> { part };
                styleDictionary.Add(part.StyleLabel, styles);
            }
        });
        return styleDictionary;
    }


    private IMesh GetMesh(XbimMeshGeometry3D mesh)
    {
        // Expands the index list into points so that every three consecutive points form one
        // triangle; for example, indices 0,1,2,0,2,3 give six points and two faces.
        List<Point3d> vertices = mesh.TriangleIndices
                                     .Select(i =>ConvertPoint(mesh.Positions[i]))
                                     .ToList();

        double scale = ToMmScaleFactor;
        // Scaling is skipped when the model is already in millimetres, that is, when the factor is
        // within 1e-5 of 1.
        if (!scale.EqualsWithEpsilon(1, 1e-5))
            vertices = vertices.Select(v => v * scale).ToList();
        return MeshFactory.CreateFrom3PointsFaces(vertices);
    }

    /// <summary>
    /// Copies the Xbim colour channels unchanged, alpha included.
    /// </summary>
    private static EntityColor ConvertColor(XbimColour color) 
        => new (color.Red, color.Green, color.Blue, color.Alpha);

    private static Point3d ConvertPoint(XbimPoint3D point) 
        => new (point.X, point.Y, point.Z);
}
