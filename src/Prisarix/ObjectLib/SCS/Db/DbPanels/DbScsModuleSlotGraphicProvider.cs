/*
 * Builds the 3D graphic of a module slot: a flat rectangle with the given width and height, depth
 * 0 and DbId -1, wrapped as a single shell entity named with the localized slot text.
 */
using System.Collections.Generic;
using Prisarix.Utils.Point3d;
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.SCS.Db.Localization;
using static Prisarix.Platform.Localization.LocalizationManager;
using Prisarix.Graphic.EntityGraphics;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

/// <see cref="T:Prisarix.Graphic.Interfaces.IDbGraphicProvider" />
internal sealed class DbScsModuleSlotGraphicProvider : IDbGraphicProvider, IObjectWithDimensions
{
    #region Конструктор

    private DbScsModuleSlotGraphicProvider (double slotWidth, double slotHeight)
    {
        Width = slotWidth;
        Height = slotHeight;

        // The rectangle lies in the XZ plane at Y = 0, centred on X and rising from Z = 0. For 13
        // × 13 the corners are (6.5, 0, 0), (6.5, 0, 13), (-6.5, 0, 13) and (-6.5, 0, 0), listed
        // in order around the edge.
        var meshPointsList = new List<Point3d>();
        meshPointsList.Add (new Point3d (slotWidth / 2, 0, 0));
        meshPointsList.Add (new Point3d (slotWidth / 2, 0, slotHeight));
        meshPointsList.Add (new Point3d (-slotWidth / 2, 0, slotHeight));
        meshPointsList.Add (new Point3d (-slotWidth / 2, 0, 0));
        // The list is 4 followed by the indices of the four points in the order they were added.
        var indexList = new List<int> { 4, 0, 1, 2, 3 };
        var mesh = new Mesh(meshPointsList, indexList);
        var dbGraphics = new DbSpaceGraphics (new List<IShellEntity>{new ShellEntity(mesh, new EntityColor(1, 0.65, 0, 0.9))});
        dbGraphics.DbName = Localize(ObjectLibScsLocalizationDictionary.Слот);
        _dbGraphics = dbGraphics;
    }
    
    #endregion

    #region Приватные члены

    private readonly DbSpaceGraphics _dbGraphics;

    #endregion

    /// <summary>
    /// Возвращает статический провайдер графических представлений слота
    /// </summary>
    public static DbScsModuleSlotGraphicProvider GetGraphic (double slotWidth, double slotHeight)
    {
        // A new provider with its own mesh is built on every call, and instances are not shared.
        return new DbScsModuleSlotGraphicProvider (slotWidth, slotHeight);
    }

    #region Члены IDbGraphicProvider

    public IDbGraphic Db3dView => _dbGraphics;
    public int DbId => -1;

    #endregion
    
    #region Члены IObjectWithDimensions

    public double Width { get; }
    public double Height { get; }
    public double Depth => 0;

    #endregion
    
}
