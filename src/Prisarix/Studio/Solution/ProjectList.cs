using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Studio.Solution;

/// <summary>Список проектов.</summary>
class ProjectList : IProjects
{
    private readonly List<IProject> _list = new();

    #region IProjectCollection Members

    /// <summary>Количество проектов.</summary>
    public int Count
    {
        // Number of projects held.
        get { return _list.Count; }
    }

    /// <summary>Проекта.</summary>
    /// <param name="name">Имя проекта.</param>
    public IProject? this[string? name]
    {
        // Lookup by name is not backed by the list: the getter returns null and the setter ignores
        // the value.
        get
        {
            return null;
        }
        set
        {
        }
    }

    /// <summary>Проект.</summary>
    /// <param name="index">Индекс проекта.</param>
    public IProject this[int index]
    {
        get { return _list[index]; }
        set { _list[index] = value; }
    }

    #endregion

    #region IEnumerable Members

    public IEnumerator<IProject> GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    /// <summary>Возвращает перечислитель, который осуществляет перебо.</summary>
    /// <returns>Перечислитель.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return _list.GetEnumerator();
    }

    #endregion

    /// <summary>Добавляет проект.</summary>
    /// <param name="item">Проект.</param>
    /// <returns>Индекс проекта.</returns>
    public int Add(IProject item)
    {
        // Returns the new index, which is always the last position.
        _list.Add(item);
        return _list.Count - 1;
    }

    /// <summary>Удаляет проект.</summary>
    /// <param name="item">Проект.</param>
    public void Remove(IProject item)
    {
        _list.Remove(item);
    }

    /// <summary>Очищает коллекцию проектов.</summary>
    public void Clear()
    {
        _list.Clear();
    }
}
