/*
 * Holds one note type in the settings tree, with the note patterns chosen for it stored as
 * NotePatternConvertItem children. Its serialized NoteType and its children are what NoteConverter
 * reads from the settings file. The context menu has one command, which asks the note service for
 * a pattern and appends it as a new child.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Kit.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.CAE.NoteSettings.NoteConverter;

[ItemSerializable]
public class NoteConvertItem : ItemComposite
{
    public NoteConvertItem()
    {
        // Both constructors run through here, so every instance has the service that AddClick
        // needs.
        _noteService = CwPlatform.ResolveNotNull<INoteService>();
    }

    public NoteConvertItem(string text, NoteTypeEnum noteType) : this() 
    {
        Text = text;
        NoteType = noteType;
    }

    [ItemPropertySerializable]
    public NoteTypeEnum NoteType { get; set; }

    /// <summary>
    /// Rebuilt on every read from NotePatternConvertItem children only, in child order. A child
    /// whose PatternItem does not resolve stays in the list as a null entry, which Convert skips.
    /// </summary>
    public List<INotePatternItem> NotePatternItems => Children
        .OfType<NotePatternConvertItem>()
        .Select(convertItem => convertItem.PatternItem)
        .ToList();

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var list = new List<ContextMenuCommandItem>();
        var selectNoteItem = new ContextMenuCommandItem("_addNote",
            KitLocalizationDictionary._1600_ВыберитеНотацию.GetLocalizedString(), null)
        {
            Image = Prisarix.Platform.Images.Add
        };
        selectNoteItem.ClickDelegate = AddClick;
        list.Add(selectNoteItem);
        return list;
    }

    private void AddClick(MenuItemClickEventArgs eventArgs)
    {
        // When the service returns no pattern, the method returns and Children is left unchanged.
        var notePatternItem = _noteService.UserSelect();
        if (notePatternItem is null)
        {
            return;
        }
        
        Children.Add(new NotePatternConvertItem(notePatternItem));
    }

    private readonly INoteService _noteService;
}
