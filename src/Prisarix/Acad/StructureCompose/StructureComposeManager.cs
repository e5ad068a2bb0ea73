using System;

namespace Prisarix.Acad.StructureCompose
{
    /// <summary>
    /// Инструментарий для выделения методов, вызов которых второе в стеке преед операциями добавления структуры, удаления
    /// структуры, перемещения структуры вверх или вниз.
    /// </summary>
    public sealed class StructureComposeManager
    {
        #region События
        /// <summary>
        /// Событие вызываемое при добавлении объекта структуры
        /// </summary>
        public static event EventHandler<ObjectArg> AddItem;
        /// <summary>
        /// Событие вызываемое при удалении объекта структуры
        /// </summary>
        public static event EventHandler<ObjectArg> EraseItem;
        /// <summary>
        /// Событие вызываемое при перемещении объекта структуры вверх
        /// </summary>
        public static event EventHandler UpItem;
        /// <summary>
        /// Событие вызываемое при перемещении объекта структуры вниз
        /// </summary>
        public static event EventHandler DownItem;
        /// <summary>
        /// Событие вызываемое при добавлении объекта структуры цепи
        /// </summary>
        public static event EventHandler AddUtilitySetItem;
        #endregion

        #region Обработчики событий

        /// <summary>
        /// Обработчик события добавления объекта структуры. Выделяет <see cref="OnAdd"/> в стеке команд
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="args">Аргументы метода</param>
        public static void OnAdd(object sender, ObjectArg args)
        {
            // Static events keep their subscribers referenced until they unsubscribe. With no
            // subscribers, the call does nothing.
            AddItem?.Invoke(sender, args);
        }

        /// <summary>
        /// Обработчик события удаления объекта структуры. Выделяет <see cref="OnErase"/> в стеке команд
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="args">Аргументы метода</param>
        public static void OnErase(object sender, ObjectArg args)
        {
            EraseItem?.Invoke(sender, args);
        }

        /// <summary>
        /// Обработчик события перемещения объекта структуры вверх. Выделяет <see cref="OnUp"/> в стеке команд
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="args">Аргументы метода</param>
        /// <param name="defaultAction">Стандартные действия при перемещении</param>
        public static void OnUp(object sender, ObjectArg args, Action defaultAction)
        {
            // If anything subscribes to UpItem, defaultAction never runs, so subscribers take over
            // the move entirely. UpItem is a plain EventHandler, so subscribers must cast
            // EventArgs to ObjectArg to reach the object.
            if (UpItem != null)
                UpItem(sender, args);
            else
                defaultAction?.Invoke();
        }

        /// <summary>
        /// Обработчик события перемещения объекта структуры вниз. Выделяет <see cref="OnDown"/> в стеке команд.
        /// </summary>
        /// <param name="sender">Отправитель </param>
        /// <param name="args">Аргументы метода</param>
        /// <param name="defaultAction">Стандартные действия при перемещении</param>
        public static void OnDown(object sender, ObjectArg args, Action defaultAction)
        {
            // Same rule as OnUp: any DownItem subscriber replaces defaultAction, and args arrive
            // typed as EventArgs.
            if (DownItem != null)
                DownItem(sender, args);
            else
                defaultAction?.Invoke();
        }

        /// <summary>
        /// Обработчик события добавления объекта структуры в цепь. Выделяет <see cref="OnAddUtilitySet"/> в стеке команд.
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="args">Аргументы метода</param>
        public static void OnAddUtilitySet(object sender, ObjectArg args)
        {
            // Unlike the move operations, there is no default action, so with no subscribers
            // nothing happens.
            AddUtilitySetItem?.Invoke(sender, args);
        }
        #endregion
    }
}
