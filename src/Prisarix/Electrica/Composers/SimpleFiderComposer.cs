using Prisarix.Acad;
using Prisarix.CAE.Composer;
using Prisarix.Common.Guard;

namespace Prisarix.Electrica.Composers;

/// <summary>
/// Компоновщик объекта типа <typeparamref name="T"/>, у которого отходящие линии (фидеры) - это
/// однотипные дочерние объекты: добавление создаёт ещё один такой объект, удаление убирает
/// выбранный. После каждого изменения объект перенумеровывает свои элементы.
/// </summary>
public abstract class SimpleFiderComposer<T> : ComposeBase
    where T : class, IAcadObject
{
    private readonly IComposeChildCreator _childCreator;

    protected SimpleFiderComposer(IComposeChildCreator childCreator)
    {
        Guard.ThrowIf.Argument.IsNull(childCreator, nameof(childCreator));

        _childCreator = childCreator;
    }

    /// <summary>
    /// Adds one child made by the creator to the root object; the root may be given directly or
    /// through one of its children.
    /// </summary>
    public override void AddDevice(IAcadObject obj)
    {
        T? root = GetRoot(obj);
        if (root is null)
        {
            return;
        }

        IAcadObject child = _childCreator.CreateChild(root.Net, root.AcId.paperId);
        if (child is null)
        {
            return;
        }

        root.AddChild(child);
        RenumberStructureElements(root);
    }

    /// <summary>
    /// Deletes a direct child of the root object; the root itself is never deleted here.
    /// </summary>
    public override bool DeleteDevice(IAcadObject obj)
    {
        if (obj?.ParentObject is not T root)
        {
            return false;
        }

        obj.Delete();
        RenumberStructureElements(root);
        return true;
    }

    protected override bool IsSupportingRootObject(IAcadObject obj)
    {
        return obj is T;
    }

    private static T? GetRoot(IAcadObject obj)
    {
        if (obj is T root)
        {
            return root;
        }

        return obj?.ParentObject as T;
    }
}
