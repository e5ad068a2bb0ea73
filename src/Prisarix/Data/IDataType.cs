using System;
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

/// <summary>
/// Тип данных: описание таблицы базы данных и её полей.
/// </summary>
public interface IDataType : IItemType
{
    /// <summary>
    /// Сборка, которой принадлежит тип данных.
    /// </summary>
    IDataAssembly DataAssembly { get; }

    /// <summary>
    /// Все поля типа данных.
    /// </summary>
    IDataFieldCollection DataFields { get; }

    /// <summary>
    /// Простые поля.
    /// </summary>
    IItemCollection<IDataFieldPrimitive> DataFieldsPrimitive { get; }

    /// <summary>
    /// Поля дочерних записей.
    /// </summary>
    IItemCollection<IDataFieldChildren> DataFieldsChildren { get; }

    /// <summary>
    /// Поля ссылок на родительские записи.
    /// </summary>
    IItemCollection<IDataFieldParent> DataFieldsParent { get; }

    /// <summary>
    /// Поля-списки.
    /// </summary>
    IItemCollection<IDataFieldList> DataFieldsList { get; }

    /// <summary>
    /// Поля ссылок на файлы.
    /// </summary>
    IItemCollection<IDataFieldFileReference> DataFieldsFileReference { get; }

    /// <summary>
    /// Прежнее имя типа данных; по нему находятся таблицы, сохранённые под старым именем.
    /// </summary>
    string OldName { get; }

    /// <summary>
    /// Объединять категории свойств.
    /// </summary>
    bool IsMergeCategory { get; set; }

    /// <summary>
    /// Тип поставщика контекстного меню объектов типа данных.
    /// </summary>
    Type MenuProvider { get; set; }

    /// <summary>
    /// Тип данных устарел.
    /// </summary>
    bool IsObsolete { get; set; }

    /// <summary>
    /// Тип, инициализирующий новые объекты типа данных.
    /// </summary>
    Type Initializator { get; set; }

    /// <summary>
    /// Строки заголовка таблицы Excel для объектов типа.
    /// </summary>
    List<IRow> GetExcelHeader();
}
