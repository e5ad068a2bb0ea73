/*
 * Tree item that stands for one note pattern chosen under a NoteConvertItem. Only Name and
 * TypeName are serialized. The pattern object is looked up by those two keys in the note service's
 * current pattern on first access, so a loaded item can resolve without storing the pattern. Text
 * and images come from the resolved pattern, and the context menu offers removal from the parent.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Ifaces;
using Prisarix.Platform;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.NoteSettings.NoteConverter
{
    [ItemSerializable]
    public class NotePatternConvertItem : Item
    {
        public NotePatternConvertItem()
        {
            _noteService = CwPlatform.ResolveNotNull<INoteService>();
        }

        public NotePatternConvertItem(INotePatternItem notePatternItem) : this()
        {
            PatternItem = notePatternItem;
        }

        /// <summary>
        /// Empty while no pattern resolves; reading Text can trigger the lazy lookup in
        /// PatternItem.
        /// </summary>
        public override string Text => PatternItem != null ? PatternItem.Text : string.Empty;

        public override IEnumerable<Enum> Images => PatternItem != null ? PatternItem.Images : base.Images;

        public INotePatternItem PatternItem
        {
            get
            {
                // The lookup runs only while _patternItem is null, so a failed lookup is retried
                // on every read. Once found, the pattern is cached, and later changes to Name or
                // TypeName do not re-resolve it.
                if (_patternItem == null)
                {
                    var pattern = _noteService.GetPattern();
                    _patternItem = pattern.GetPatternItem(TypeName, Name);
                }

                return _patternItem;
            }
            set
            {
                // The value must not be null, since its Name is read first. Copying its keys into
                // the serialized Name and TypeName is what lets the choice survive a save and
                // load.
                Name = value.Name;
                TypeName = value.TypeName;
                _patternItem = value;
                OnTextChanged();
            }
        }

        [ItemPropertySerializable]
        public override string Name
        {
            get => base.Name;
            set
            {
                base.Name = value;
                OnTextChanged();
            }
        }

        [ItemPropertySerializable]
        public string TypeName
        {
            get => _typeName;
            set
            {
                _typeName = value;
                OnTextChanged();
            }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            var list = new List<ContextMenuCommandItem>();
            // An item without a parent gets an empty menu, because there is nothing to remove it
            // from.
            if (Parent != null)
            {
                var removeItem = new ContextMenuCommandItem("_remove", PlatformLocalizationDictionary._0041_Удалить,
                                                            null)
                {
                    Image = Prisarix.Platform.Images.Remove,
                    ClickDelegate = delegate { Parent.Children.Remove(this); }
                };
                list.Add(removeItem);
            }

            return list;
        }

        private readonly INoteService _noteService;

        private INotePatternItem _patternItem;
        private string _typeName;
    }
}
