using Prisarix.Studio.Attributes;
using Prisarix.Studio.Tree;
using System;
using Prisarix.Reflection;

namespace Prisarix.Studio.Solution;

/// <summary>Класс информации о типе проекта.</summary>
class PrjType : ItemType, IPrjType
{
    /// <summary>Создает проект.</summary>
    /// <param name="type">Тип проекта.</param>
    protected override IItemObject CreateItem(IItemType type)
    {
        // The project class is closed over the type's Object type, so each project type gets its
        // own Project<T>.
        var projectType = typeof(Project<>).MakeGenericType(Object);
        return Activator.CreateInstance(projectType, type as PrjType) as IItemObject;
    }

    /// <summary>Мелкая пиктограмма проекта.</summary>
    public Enum IconSmall { get; set; }

    /// <summary>Конструктор.</summary>
    /// <param name="pa">Аттрибут.</param>
    /// <param name="type">Тип редактора.</param>
    public PrjType(ProjectAttribute pa, Type type = null)
        : base(pa, type)
    {
        // IconSmall stays null when the attribute's icon is not an Enum, and Project then falls
        // back to base images.
        IconSmall = pa.IconSmall as Enum;
    }
}

/// <summary>Класс коллекции типов проектов.</summary>
class PrjTypeList : ItemTypeList<PrjType, IPrjType>, IProjectTypeCollection
{
    public PrjTypeList(IItemComposite itemComposite)
        : base(itemComposite)
    { }
}
