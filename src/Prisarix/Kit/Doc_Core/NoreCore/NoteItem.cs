/*
 * Base tree node for note patterns, plus a slope-direction node built on it. Each NoteItem tracks
 * whether its pattern is valid, shows invalid nodes in red and pushes each change up to its
 * parent, which recomputes its own flag from its children. Schema lookup walks upward: DocSchema
 * comes from the top-level NotePattern, and SchemaTable comes from the nearest NoteStringListItem
 * ancestor's SubObjectType. NoteSlopeDirectionItem binds its Mask to a schema field by localized
 * caption and reads a LeftModeType from objects through reflection, while
 * ObjectLeftModePropertiesConverter lists the captions Mask may take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Kit;
using ItemComposite = Prisarix.Studio.Tree.ItemComposite;


namespace Prisarix.Kit.Doc_Core.NoreCore
{
    public class NoteItem : Prisarix.Studio.Tree.ItemComposite, INoteItem
    {
        private bool _isPatternValid;
        private DocSchema _docSchema;

        /// <summary>
        /// The backing field starts false, so this assignment gets past the equality check and sets
        /// the normal text color.
        /// </summary>
        protected NoteItem()
        {
            IsPatternValid = true;
        }

        public bool IsPatternValid
        {
            get { return _isPatternValid; }
            set
            {
                // Returning on an unchanged value keeps the parent from being notified when
                // nothing changed.
                if (_isPatternValid == value)
                {
                    return;
                }

                _isPatternValid = value;
                TextColor = _isPatternValid ? CwSystemColors.ControlTextBrushColor : CwColors.Red;

                (Parent as NoteItem)?.ChildValidChanged(_isPatternValid);
            }
        }

        /// <summary>
        /// An invalid child makes this node invalid at once. A valid child makes it valid only if
        /// no NoteItem child is still invalid. The result goes through the IsPatternValid setter,
        /// so it climbs further only when this node's flag actually changes.
        /// </summary>
        public void ChildValidChanged(bool isValid)
        {
            if (isValid)
            {
                foreach (var child in Children)
                {
                    var pattern = child as NoteItem;
                    if (pattern == null || pattern.IsPatternValid)
                    {
                        continue;
                    }

                    isValid = pattern.IsPatternValid;
                    break;
                }
            }

            IsPatternValid = isValid;
        }

        public virtual void DoChecking()
        {
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return new List<ContextMenuCommandItem>();
        }

        public virtual DocSchema DocSchema
        {
            get 
            {
                // The schema is cached after the first successful lookup. A MainParent that is not
                // a NotePattern throws on the cast, and a null MainParent leaves the field null,
                // so the guard throws.
                if (_docSchema == null)
                {
                    _docSchema = ((NotePattern)MainParent)?.DocSchema;
                }

                Guard.ThrowIf.Variable.IsNull(_docSchema, nameof(_docSchema));
                return _docSchema; 
            }
        }

        public virtual DocSchemaTable SchemaTable
        {
            get
            {
                // A node directly under a NoteStringListItem with a SubObjectType gets that type's
                // table. Deeper nodes reach it by recursing through NoteItem parents, and a node
                // whose parent is not a NoteItem gets null.
                var subType = (Parent as NoteStringListItem)?.SubObjectType;
                if (subType != null)
                {
                    return DocSchema.GetTable(subType);
                }

                return (Parent as NoteItem)?.SchemaTable;
            }
        }

        public virtual bool AllowRemoveChild(NoteItem item)
        {
            return true;
        }
    }

    [ItemSerializable]
    public class NoteSlopeDirectionItem : NoteItem
    {
        private string _mask;

        [PropertyOrder(0)]
        [Property(Text = PlatformLocalizationDictionary.Шаблон)]
        [ItemPropertySerializable]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public override IEnumerable<Enum> Images
        {
            get { return new List<Enum> { Platform.Images.None }; }
        }

        [PropertyOrder(1)]
        [Property(Text = Localization.KitLocalizationDictionary.Маска, TypeConverter = typeof(ObjectLeftModePropertiesConverter))]
        [ItemPropertySerializable]
        public string Mask
        {
            get { return _mask; }
            set
            {
                _mask = value;
                DoChecking();
            }
        }

        public override bool IsVisible
        {
            get
            {
                // Without a table, or without any LeftModeType field in it, the item is hidden.
                var schemaTable = SchemaTable;
                if (schemaTable == null)
                {
                    return false;
                }

                return schemaTable.Children.OfType<DocSchemaTableField>().Any(f => { return f.PropertyInfo.PropertyType == typeof(LeftModeType); });
            }
        }

        public LeftModeType Process(object obj)
        {
            var field = SlopeDirectionProperty();
            // When no field matches Mask, RIGHT_MODE is returned and obj is not read.
            return field == null ? LeftModeType.RIGHT_MODE : (LeftModeType)field.PropertyInfo.GetValue(obj);
        }

        private DocSchemaTableField SlopeDirectionProperty()
        {
            var table = SchemaTable;
            if (table == null)
            {
                return null;
            }

            // Takes the first field of any type whose localized caption equals Mask, so Mask holds
            // a display caption rather than a property name.
            return table.Children.OfType<DocSchemaTableField>().FirstOrDefault(f => { return LocalizationManager.Localize(f.Attribute.Text) == Mask; });
        }

        public override void DoChecking()
        {
            // A hidden item always counts as valid. A visible one is valid only when Mask resolves
            // to a field.
            IsPatternValid = !IsVisible || SlopeDirectionProperty() != null;
        }
    }

    public class ObjectLeftModePropertiesConverter : ValueListConverter<NoteSlopeDirectionItem, string>
    {
        protected override List<string> GetValues(NoteSlopeDirectionItem obj)
        {
            // These are the same localized captions that SlopeDirectionProperty compares Mask
            // against.
            return obj.SchemaTable.Children.OfType<DocSchemaTableField>().Where(f => { return f.PropertyInfo.PropertyType == typeof(LeftModeType); }).Select(f => { return LocalizationManager.Localize(f.Attribute.Text); }).ToList();
        }
    }
}
