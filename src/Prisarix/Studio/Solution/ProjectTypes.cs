/*
 * Holds the registered project types as a categorized item composite whose child collection is a
 * PrjTypeList.
 */
using Prisarix.Studio.Tree;
using System;

namespace Prisarix.Studio.Solution;

/// <summary>Класс списка типов проектов.</summary>
sealed class ProjectTypes : ItemComposite
{
    public ProjectTypes()
    {
        IsCategorized = true;
    }

    /// <summary>Создает коллекцию.</summary>
    protected override IItemCollection<IItem> CreateItemCollection()
    {
        return new PrjTypeList(this);
    }

    /// <summary>Список типов проектов.</summary>
    public PrjTypeList Items
    {
        get
        {
            // Throws InvalidCastException when Children is not a PrjTypeList.
            return Children as PrjTypeList ?? throw new InvalidCastException();
        }
    }
}
