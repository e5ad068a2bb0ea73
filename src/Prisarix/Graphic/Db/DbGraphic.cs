/*
 * Stores a graphic model as compressed bytes on a data object and rebuilds it on demand as an
 * IGraphicView. The Graphic byte array lives in a lazy-load property. GraphicView deserializes
 * those bytes on first read and caches the result. Assigning GraphicView clears the simplified
 * view and calls SaveChanges, which serializes, zips and writes the bytes back, and also writes
 * them into the DataObject's "GraphicInBytes" field when one is attached. Vertex and face counts
 * come from the simplified view when it is set, and from the full view otherwise.
 */
using System;
using System.IO;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.LazyLoad;
using Prisarix.Data.SerializationConverters;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Reflection;

namespace Prisarix.Graphic.Db;

[DataType(
    Text    = PlatformLocalizationDictionary.Graphic,
    MenuProvider = typeof(DbGraphicMenuProvider)
)]
[DbConverter(typeof(DbDefaultGraphicConverter))]
[DbConverter(typeof(DbColorGraphicConverter))]
[DbConverter(typeof(DbGraphicConverter))]
[DbConverter(typeof(DbMeshMergerConverter))]
[CustomExcelImportStrategy(typeof(GraphicImportStrategy))]
public sealed class DbGraphic : DbObject, IDbGraphic, INotSpecExtraEquipment
{
    [DataOldGraphicField("Graphic")]
    [DataFieldPrimitive(
        Name        = "GraphicInBytes",
        Text        = PlatformLocalizationDictionary.GraphicInBytes,
        Category    = PlatformLocalizationDictionary.Miscellaneously,
        LazyLoad    = true, Visible = false
    )]
    public byte[]? Graphic
    {
        get => LazyLoadGraphic.GetValue(this);
        set => LazyLoadGraphic.SetValue(this, value);
    }
    /// <summary>
    /// Shared by all instances; its name matches the DataFieldPrimitive Name above and the field
    /// key used in SaveChanges.
    /// </summary>
    public static BytesLazyLoadProperty LazyLoadGraphic { get; } = new BytesLazyLoadProperty("GraphicInBytes", null);

    private bool   _autoSelectSize;
    private string _category;
    private IGraphicView? _graphicView;

    [PropertyOrder(102)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.CategoryName,
        Category = PlatformLocalizationDictionary.Miscellaneously
    )]
    public override string Category
    {
        get => _category;
        set
        {
            _category = value;
            OnCategoryChanged();
        }
    }

    [PropertyOrder(100)]
    [DataFieldPrimitive(
        Text     = PlatformLocalizationDictionary.NamePubBn,
        Main     = true,
        Name     = "Name",
        Category = PlatformLocalizationDictionary.Miscellaneously
    )]
    public override string DbName { get; set; } = string.Empty;

    [PropertyOrder(112)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbGraphicNumberOfVertices, Category = PlatformLocalizationDictionary.Miscellaneously, ReadOnly = true)]
    public int NumberOfVertices => InternalGraphicView?.Entities.Sum(x => x.Mesh.Verticies.Count) ?? 0;

    [PropertyOrder(113)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbGraphicNumberOfFaces, Category = PlatformLocalizationDictionary.Miscellaneously, ReadOnly = true)]
    public int NumberOfFaces => InternalGraphicView?.Entities.Sum(x => x.Mesh.Faces.Count / 4) ?? 0;

    [PropertyOrder(110)]
    [DataFieldPrimitive(Text = PrisarixGraphicLocalizationDictionary.AutoSelectSize, Category = PlatformLocalizationDictionary.Miscellaneously)]
    public bool AutoSelectSize
    {
        get => _autoSelectSize;
        set
        {
            _autoSelectSize = value;
            // GraphicChanged starts with an empty handler, so it is raised even when nothing has
            // subscribed.
            GraphicChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public IGraphicView? GraphicView
    {
        get
        {
            // A null result is not cached, so each read retries deserialization while Graphic
            // stays null or unreadable.
            return _graphicView ?? (_graphicView = DeserializeGraphic());
        }
        set
        {
            _graphicView = value;
            // Cleared so that InternalGraphicView and the counts stop using a simplified copy of
            // the previous model.
            SimplifiedGraphicView = null; 
            SaveChanges();
        }
    }

    public IGraphicView? SimplifiedGraphicView { get; set; }

    private IGraphicView? InternalGraphicView => SimplifiedGraphicView ?? GraphicView; 
    
    public event EventHandler<EventArgs> GraphicChanged = delegate { };

    public void SaveChanges()
    {
        // Serializes the backing field rather than the property, so saving never triggers
        // deserialization.
        var viewSerializationData = GraphicViewSerializer.Serialize(_graphicView);
        Graphic = ZipService.Zip(viewSerializationData);

        var dbObject = DataObject;
        if (dbObject is null) return;

        // Mirrors the new bytes into the attached data object's field; with no attached object,
        // only the lazy-load value changes.
        dbObject.DataType.DataFieldsPrimitive["GraphicInBytes"]!.SetValue(DataObject, Graphic);
    }

    private IGraphicView? DeserializeGraphic()
    {
        if (Graphic == null) return null;

        try
        {
            return GraphicViewSerializer.Deserialize(ZipService.UnZip(Graphic));
        }
        catch (InvalidDataException)
        {
            return GraphicViewSerializer.Deserialize(Graphic);
        }
        catch(OutOfMemoryException)
        {
            // Shows the localized out-of-memory message and leaves the view null instead of
            // propagating the exception.
            System.Windows.Forms.MessageBox.Show(PlatformUILocalizationDictionary.NotEnoughMemory.GetLocalizedString());
            return null;
        }
    }

    public override string ToString()
    {
        return DbName;
    }
}
