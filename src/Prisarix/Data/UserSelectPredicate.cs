namespace Prisarix.Data;

/// <summary>
/// Отбирает объекты, которые пользователь может выбрать в окне базы данных.
/// </summary>
/// <param name="obj">Объект базы данных.</param>
/// <returns>true, если объект можно выбрать.</returns>
public delegate bool UserSelectPredicate(object obj);

/// <summary>
/// Вызывается для объекта, только что созданного пользователем в окне выбора, чтобы он прошёл фильтр выбора.
/// </summary>
/// <param name="obj">Новый объект базы данных.</param>
public delegate void NewFiltredObjectDelegate(object obj);
