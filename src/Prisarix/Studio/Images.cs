using System;
using Prisarix.Reflection;

namespace Prisarix.Studio
{
    #region enum Images

    /// <summary>
    /// Определяет возможные иконки приложения.
    /// </summary>
    public enum Images
    {
        /// <summary>
        /// Картинка с информацией о программе.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.About.png")]
        About,

        /// <summary>
        /// Картинка пустая.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Unknown.png")]
        Unknown,

        /// <summary>
        /// Картинка пустая.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Blank.png")]
        Blank,

        /// <summary>
        /// Картинка добавить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Add.png")]
        Add,

        /// <summary>
        /// Картинка удалить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Erase.png")]
        Erase,

        /// <summary>
        /// Картинка вверх.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Up.png")]
        Up,

        /// <summary>
        /// Картинка вниз.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Down.png")]
        Down,

        /// <summary>
        /// Картинка Вид - Крупные значки.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.LargeIcon.png")]
        LargeIcon,

        /// <summary>
        /// Картинка Вид - Мелкие значки.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.SmallIcon.png")]
        SmallIcon,

        /// <summary>
        /// Картинка Вид - Таблица.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Details.png")]
        Details,

        /// <summary>
        /// Картинка папка закрытая.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Folder.png")]
        Folder,

        /// <summary>
        /// Картинка папка открытая.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.FolderOpen.png")]
        FolderOpen,

        /// <summary>
        /// Картинка Сохранить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Save.png")]
        Save,

        /// <summary>
        /// Картинка Сохранить всё.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.SaveAll.png")]
        SaveAll,

        /// <summary>
        /// Картинка Открыть документ.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.OpenFile.png")]
        OpenFile,

        /// <summary>
        /// Картинка Удалить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Delete.png")]
        Delete,

        /// <summary>
        /// Картинка Таблица.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Table.png")]
        Table,

        /// <summary>
        /// Картинка Копировать.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Copy.png")]
        Copy,

        /// <summary>
        /// Картинка Сортировать.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Sort.png")]
        Sort,

        /// <summary>
        /// Картинка Сгруппировать.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Categorize.png")]
        Categorize,

        /// <summary>
        /// Картинка Свойства.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Properties.png")]
        Properties,

        /// <summary>
        /// Картинка База данных.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.DbBarrel.png")]
        DbBarrel,

        /// <summary>
        /// Картинка База данных 2.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.DbBarrels.png")]
        DbBarrels,

        /// <summary>
        /// Картинка Круг 3D.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Krug.png")]
        Krug,

        /// <summary>
        /// Картинка Новая папка.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.NewFolder.png")]
        NewFolder,

        /// <summary>
        /// Картинка Новый файл.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.NewFile.png")]
        NewFile,

        /// <summary>
        /// Картинка Обновить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Update.png")]
        Update,

        /// <summary>
        /// Картинка Вставить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Paste.png")]
        Paste,

        /// <summary>
        /// Картинка Синхронизировать список.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.SychronizeList.png")]
        SychronizeList,

        /// <summary>
        /// Картинка Калькулятор.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Calculator.png")]
        Calculator,

        /// <summary>
        /// Картинка Первичный ключ таблицы.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.PrimaryKey.png")]
        PrimaryKey,

        /// <summary>
        /// Картинка Добавить таблицу.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.AddTable.png")]
        AddTable,

        /// <summary>
        /// Картинка Добавить первичный ключ.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.AddPrimaryKey.png")]
        AddPrimaryKey,

        /// <summary>
        /// Картинка Добавить поле.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.AddColumn.png")]
        AddColumn,

        /// <summary>
        /// Картинка Добавить связь.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.AddRelation.png")]
        AddRelation,

        /// <summary>
        /// Картинка Добавить дочернюю связь.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.AddChildRelation.png")]
        AddChildRelation,

        /// <summary>
        /// Картинка Дочерние записи.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Children.png")]
        Children,

        /// <summary>
        /// Картинка Поле.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Column.png")]
        Column,

        /// <summary>
        /// Картинка Связь таблиц.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.TableRelation.png")]
        TableRelation,

        /// <summary>
        /// Картинка Список.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.ListBullets.png")]
        ListBullets,

        /// <summary>
        /// Картинка База данных.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.DB.png")]
        DB,

        /// <summary>
        /// Картинка Добавить БД.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.AddDb.png")]
        AddDb,

        /// <summary>
        /// Картинка Отменить действие.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.undo.png")]
        undo,

        /// <summary>
        /// Картинка Повторить действие.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.redo.png")]
        redo,

        /// <summary>
        /// Картинка пустая.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.UnknownGreen.png")]
        UnknownGreen,

        /// <summary>
        /// Картинка Библиотека.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Library.png")]
        Library,

        /// <summary>
        /// Картинка Утилита.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.UtilityUnit.png")]
        UtilityUnit,

        /// <summary>
        /// Картинка Набор утилит.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.UtilitySet.png")]
        UtilitySet,

        /// <summary>
        /// Картинка Правка.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Edit.png")]
        Edit,

        /// <summary>
        /// Картинка Хорошо.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Good.png")]
        Good,

        /// <summary>
        /// Картинка Спецификация.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Specification.png")]
        Specification,

        /// <summary>
        /// Картинка Калькулятор.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Calc.png")]
        Calc,

        /// <summary>
        /// Картинка Дерево.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.TreeView.png")]
        TreeView,

        /// <summary>
        /// Картинка Строка.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.String.png")]
        String,

        /// <summary>
        /// Картинка Заметки.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Notes.png")]
        Notes,

        /// <summary>
        /// Картинка Правка.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Edit2.png")]
        Edit2,

        /// <summary>
        /// Картинка Вопрос.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Qwestion.png")]
        Qwestion,

        /// <summary>
        /// Картинка Шестерёнка.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.Gear.png")]
        Gear,

        /// <summary>
        /// Картинка Инструментарий.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.ToolBox.png")]
        ToolBox,

        /// <summary>
        /// Картинка Ошибка.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.fault.png")]
        fault,

        /// <summary>
        /// Картинка Не проверено.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.NotChecked.png")]
        NotChecked,

        /// <summary>
        /// Картинка Обновить.
        /// </summary>
        [ImageResource("Prisarix.Studio.Model.refresh.png")]
        refresh,

        // Pictures the automation (ASU) reports name; appended, so the values above keep their numbers.

        /// <summary>
        /// Картинка Журнал соединений.
        /// </summary>
        TlbDoc_v20_ElConnects,

        /// <summary>
        /// Картинка Реестр.
        /// </summary>
        ReestFree,

        /// <summary>
        /// Картинка Реестр малая.
        /// </summary>
        ReestFreeSmall,

        // Pictures of the CAE tree tool bar (add, remove, move up, move down).

        /// <summary>
        /// Картинка Добавить объект.
        /// </summary>
        ДобавитьОбъект,

        /// <summary>
        /// Картинка Удалить объект.
        /// </summary>
        УдалитьОбъект,

        /// <summary>
        /// Картинка Переместить наверх.
        /// </summary>
        ПереместитьНаверх,

        /// <summary>
        /// Картинка Переместить вниз.
        /// </summary>
        ПереместитьНизу
    }

    #endregion
}
