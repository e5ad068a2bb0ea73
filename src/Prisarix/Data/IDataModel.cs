using System;
using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data;

public interface IDataModel : IItemComposite, ICategoryProvider
{
    /// <summary>
    /// Возвращает ссылку на сборку данных.
    /// </summary>
    IDataAssemblyCollection DataAssemblies { get; }

    /// <summary>
    /// Добавляет делегат для конвертации значений атрибутов описания старых полей.
    /// </summary>
    /// <param name="attributeType">Тип атрибута (Класс, наследуемый от <see cref="DataOldFieldNameAttributeBase"/>.</param>
    /// <param name="oldFieldConverter">Метод для конвертации значений данного атрибута.</param>
    void AddOldFieldAttributeConverterDelegate(Type attributeType, OldFieldConverterDelegate oldFieldConverter);

    /// <summary>
    /// Добавляет конвертеры для типа базы данных.
    /// </summary>
    /// <param name="dataType">Тип данных.</param>
    /// <param name="converters">Коллекция с описанием конвертеров.</param>
    void AddConverters(IDataType dataType, List<IDbConverter> converters);

    /// <summary>
    /// Возвращает коллекцию конвертеров для указанного типа данных.
    /// </summary>
    /// <param name="name">Имя типа данных, для которого будут получены конвертеры.</param>
    /// <remarks>Если для указанного типа конвертеры не определены, возвращается пустая коллекция.</remarks>
    List<IDbConverter> GetConverters(string name);

    /// <summary>
    /// Создает базу данных для текущей модели данных.
    /// </summary>
    IDataBase CreateDataBase();

    /// <summary>
    /// Создает источник данных для модели данных.
    /// </summary>
    /// <param name="assembly">Сборка.</param>
    IDataSource CreateDataSource(System.Reflection.Assembly assembly);
}
