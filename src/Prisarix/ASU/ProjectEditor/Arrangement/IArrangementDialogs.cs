using Prisarix.ASU.Arrangement;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Диалоги редактора расстановки.</summary>
    public interface IArrangementDialogs : IEditorDialogs
    {
        /// <summary>Выбор полосы заданного вида из базы.</summary>
        /// <param name="kind">Вид полосы.</param>
        /// <param name="current">Текущий материал.</param>
        IDbObject? PickStrip(StripAccessory kind, IDbObject? current = null);
    }
}
