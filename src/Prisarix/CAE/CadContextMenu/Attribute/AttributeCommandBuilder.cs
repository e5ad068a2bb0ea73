/*
 * Contributes the localized add-attribute item to the context menu. Support delegates to
 * AttributeCommandSupportChecker, so the item is offered only for a single room-contour node.
 * GetContextMenuCommands ignores the selection and returns that one item, bound to the injected
 * command.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.CadContextMenu;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.CadContextMenu.Attribute;

[CommandBuilder]
public sealed class AttributeCommandBuilder : ICommandBuilder
{
    private readonly IAttributeCadCommand _cadCommand;
    public string Name => nameof(AttributeCommandBuilder);
        
    public AttributeCommandBuilder(IAttributeCadCommand cadCommand)
    {
        Guard.ThrowIf.Argument.IsNull(cadCommand);
        _cadCommand = cadCommand;
    }
        
    public IEnumerable<MenuCommand> GetContextMenuCommands(ReadOnlyCollection<IAcadObject> objects)
    {
        var itemCaption = SR.CW_ADD_ATTRIBUTE.GetLocalizedString();
        var currentCommand = new MenuCommand(_cadCommand, itemCaption);
        return new List<MenuCommand> {currentCommand};
    }
        
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        // A new checker is created on each call; it holds no state.
        var checker = new AttributeCommandSupportChecker();
        return checker.Support(objects);
    }
}
