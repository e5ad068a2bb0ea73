using System;

using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Shell
{
    /// <summary>
    /// Что должен уметь проект, чтобы <see cref="ProjectCable"/> имел возможность согласованно
    /// работать с некоторыми его другими частями
    /// </summary>
    public interface IProjectCables
    {
        /// <summary>
        /// Маршруты кабелей в проекте.
        /// </summary>
        CableRoutes Routes { get; }

        /// <summary>
        /// Событие, которое свидетельствует, что кабель требует обновления в пользовательском
        /// интерфейсе.
        /// </summary>
        event EventHandler Changed;

        /// <summary>
        /// Пересчитывает на основе связей все кабели
        /// </summary>
        void Recalculate();

        /// <summary>
        /// Помогает пользователю найти на чертежах и в структурном кабеля указанное место повреждения.
        /// </summary>
        void ShowFault(int id);

        /// <summary>
        /// Проявляет трассу указанного кабеля на план в Prisarix CAD.
        /// </summary>
        void ShowRoute(CableSpanKey span);
    }
}
