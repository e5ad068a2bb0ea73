using Prisarix.Data;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Конвертер базы берущий из базы графики по умолчанию и добавляющий трёхмерную модель объектам, у которых она не указана
/// </summary>
public class DbDefaultGraphicConverter : IDbConverter
{
    #region Экспорт

    /// <summary>
    /// Преобразует объект данных используя задаваемые условия
    /// </summary>
    public void Convert(IDataTypedSource dataTypedSource)
    {
        // The converter runs only for sources saved by an older branch than the running
        // application; sources at the same or a newer version are left untouched.
        if (dataTypedSource.DataSource.BranchVersion >= ApplicationInformation.BranchVersion)
        {
            return;
        }

        // If no auto-assign service is registered, the conversion quietly does nothing; false is
        // passed as the second argument to AssignGraphic.
        CwPlatform.Resolve<IDbSourceAutoAssignGraphic>()?.AssignGraphic(dataTypedSource.DataSource, false);
    }

    #endregion

    #region IDbConverter

    /// <summary>
    /// Возвращает приверитет выполнения конвертера
    /// </summary>
    public int PriorityLevel => 1;

    #endregion
}
