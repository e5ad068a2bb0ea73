using System;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Solution;

/// <summary>Класс списка типов документов.</summary>
sealed class DocumentTypes : ItemComposite
{
    public DocumentTypes()
    {
        IsCategorized = true;
    }

    /// <summary>Создает коллекцию.</summary>
    protected override IItemCollection<IItem> CreateItemCollection()
    {
        return new DocTypeList(this);
    }

    /// <summary>Список типов документов.</summary>
    public DocTypeList Items
    {
        get
        {
            // Children is created by CreateItemCollection as a DocTypeList; anything else throws.
            return Children as DocTypeList ?? throw new InvalidCastException();
        }
    }
}
