using System;
using Prisarix.ASU.Arrangement;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Владелец редактора расстановки.</summary>
    public interface IArrangementHost
    {
        /// <summary>Выделить изделие.</summary>
        void Pick(ArrangedKey? device);

        /// <summary>Обновить показ.</summary>
        void Refresh();

        /// <summary>Пересобрать расстановку.</summary>
        void Rebuild();

        /// <summary>Выполнить запись.</summary>
        bool Attempt(Func<bool> write);
    }
}
