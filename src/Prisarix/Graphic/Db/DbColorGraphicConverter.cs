using System.Linq;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Конвертер 3D-модели для преобразования цветов отдельных фигур.
/// Используется для указания фигур, цвета которых должны рассчитываться в соответсвии с цветом ArrayInfo-э, которому они принадлежат.
/// </summary>
public sealed class DbColorGraphicConverter : IDbConverter
{
    #region Экспорт

    public void Convert(IDataTypedSource dataTypedSource)
    {
        Guard.ThrowIf.Argument.IsNull(dataTypedSource, nameof(dataTypedSource));

        // Only sources at branch version 16 or lower are rewritten; newer sources are taken to
        // already store colours in the current form.
        if (dataTypedSource.DataSource.BranchVersion > 16)
        {
            return;
        }

        foreach (var dataObj in dataTypedSource.DataObjects)
        {
            if (dataObj.Object is IDbGraphic dbGraphic && dbGraphic.GraphicView is not null)
            {
                // Each entity is rebuilt with a new EntityColor made from the old RGB values,
                // keeping its IsByLayer flag and mesh, so only the colour representation changes.
                var newEntities = dbGraphic.GraphicView.Entities.Select(entity => new {entity, isByLayer = entity.Color.IsByLayer})
                    .Select(a => new {a, oldColor = a.entity.Color.Color })
                    .Select(a => new {a, newColor = new EntityColor(a.oldColor.R, a.oldColor.G, a.oldColor.B)  {IsByLayer = a.a.isByLayer }})
                    .Select(a => new ShellEntity(a.a.a.entity.Mesh, a.newColor))
                    .ToList();

                dbGraphic.GraphicView = new GraphicView(newEntities);
                // SaveObject is called for each graphic right after its view is replaced, so every
                // converted graphic is written back on its own.
                dataObj.SaveObject(dbGraphic);
            }
        }
    }

    #endregion

    #region IDbConverter

    /// <summary>
    /// Возвращает приверитет выполнения конвертера
    /// </summary>
    public int PriorityLevel => 1;

    #endregion
}
