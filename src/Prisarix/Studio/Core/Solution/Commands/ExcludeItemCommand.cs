using System;
using System.Collections.Generic;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core.Solution.Commands;

public sealed class ExcludeItemCommand : StudioCommand
{
    public ExcludeItemCommand(IMessageBox messageBox)
        : base(messageBox)
    {
    }

    /// <summary>
    /// True only for an active root document whose object type is not listed in NotSupportedDocs.
    /// </summary>
    public override bool Supported
    {
        get
        { // если докумменет исключаемый то и команда необходима
            IDocument doc = Prisarix.Studio.Studio.Instance.ActiveDocument; // что это за документ является активным
            if (doc == null) // если нету активного документа, выходим
                return false;
            if (doc.Object != null && NotSupportedDocs.Contains(doc.Object.GetType()))
                return false;
            return Prisarix.Studio.Studio.Instance.ActiveDocument.IsRootDocument; // нам утилизации подлежит только корневой документ в проекте
        }
    }

    public override bool Enabled => true;

    public override void Do()
    {
        IItemObject item = Prisarix.Studio.Studio.Instance.ActiveItem;
        // A persistent item is closed before it is detached, even when it turns out to have no
        // parent.
        if (item is IPersistent)
            ((IPersistent)item).Close();
        if (item != null)
        {
            IItemComposite parent = item.Parent; // папа необходим для умертвления этого документа
            if (parent == null) // если мы уже без отцовской опеки то
                return;
            // Removing it from its parent's children takes the item out of the tree.
            parent.Children.Remove(item);
        }
    }

    /// <summary>
    /// Static and shared by all instances; a type added here hides the command for its documents.
    /// </summary>
    public static List<Type> NotSupportedDocs { get; } = new List<Type>();
}
