using System;
using System.Windows;
using System.Windows.Forms;

namespace Prisarix.Studio.Forms.Docking
{
    /// <summary>
    /// Свойство, которое через зону окна предоставляет информацию, необходимую для создания максимизированного режима.
    /// </summary>
    public interface IZoneMaximizeWindow
    {
        /// <summary>
        /// Возвращает, доступна ли максимизация окна.
        /// </summary>
        bool IsMaximizeAvailable();

        /// <summary>
        /// Передаёт состояние, если избранное в данный момент окно максимизировано.
        /// </summary>
        /// <param name="w">Окно для проверки.</param>
        /// <returns>Возвращает, максимизировано ли окно в данный момент.</returns>
        bool IsWindowMaximized(Window w);

        /// <summary>
        /// Дает источнику возможность максимизировать окно.
        /// </summary>
        /// <param name="w"><see cref="Window"/> для максимизации.</param>
        void MaximizeWindow(Window w);

        /// <summary>
        /// Восстановление состояние ранее-максимизированного окна в его обычном состоянии.
        /// </summary>
        void RestoreWindow();

        /// <summary>
        /// Возвращает ориентацию максимизированного окна, если оно может быть максимизировано.
        /// </summary>
        Orientation Orientation { get; }

        /// <summary>
        /// Сигнализирует, что состояния максимизированного доступа изменились.
        /// </summary>
        event EventHandler RefreshMaximize;
    }
}
