/*
 * A serializable pattern item that defines a numbered counter for use from column masks. Counter
 * lazily builds a CounterItem holding the running count and two mask fields: a value field that
 * reads the count, and an increment field that raises it and then reads it. Each read of the
 * increment therefore advances the counter. The user edits a one-based StartPrp, stored as Start,
 * which is one lower, and changing it discards the built counter so the next access starts over.
 * Renaming the counter makes column items under the parent pattern rebuild their output masks.
 */
using System;
using System.Collections.Generic;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;

namespace Prisarix.Studio.DocCore
{
  [Prisarix.Studio.Reflection.ItemSerializable]
  public class PatternCounterItem : Prisarix.Studio.Tree.Item
  {
    /// <summary>
    /// Built on first use of Counter and dropped when StartPrp changes.
    /// </summary>
    private CounterItem _counter;

    /// <summary>
    /// Tree node exposing the counter's value and increment fields. Its caption, name and icons
    /// follow the owning PatternCounterItem.
    /// </summary>
    public sealed class CounterItem : Prisarix.Studio.Tree.ItemComposite
    {
      /// <summary>
      /// Mask field that reads the parent CounterItem's count without changing it. Value and
      /// ResetCounter throw unless the parent is a CounterItem.
      /// </summary>
      public class CounterValueItem : Prisarix.Studio.Tree.Item, IMaskField
      {
        public override IEnumerable<Enum> Images
        {
          get
          {
            return new List<Enum>
            {
              Platform.Images.IndefiniteElement
            };
          }
        }

        public override string Text
        {
          get
          {
            return string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.__0___ТекущееЗначение), Name);
          }
        }

        /// <summary>
        /// Takes the counter's name, or is empty while the field is detached.
        /// </summary>
        public override string Name
        {
          get
          {
            if (Parent == null)
            { return string.Empty; }
            return Parent.Name;
          }
        }

        public virtual int Value
        {
          get
          {
            if (!(Parent is CounterItem))
              throw new Exception("Invalid parent");
            return ((CounterItem)Parent)._countValue;
          }
        }
        /// <summary>
        /// Sets the count to StartPrp - 1, that is Start, so the next increment read returns
        /// StartPrp. For example, StartPrp 1 gives a count of 0, and the next increment read gives
        /// 1.
        /// </summary>
        public void ResetCounter()
        {
          if (!(Parent is CounterItem))
            throw new Exception("Invalid parent");
          ((CounterItem) Parent)._countValue = ((CounterItem)Parent)._patternCounterItem.StartPrp - 1;
        }
        public string PathName
        {
          get { return Name; }
        }
        public string Suffix
        {
          get { return "]"; }
        }
        public string Prefix
        {
          get { return "["; }
        }
      }
      /// <summary>
      /// Mask field whose name is the counter name plus '+', which distinguishes it from the plain
      /// value field.
      /// </summary>
      public class CounterIncrementItem : CounterValueItem
      {
        public override string Text
        {
          get
          {
            return string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.__0___УвеличитьЗначение), Name);
          }
        }

        public override string Name
        {
          get
          {
            if (Parent == null)
            { return string.Empty; }
            return Parent.Name + "+";
          }
        }

        /// <summary>
        /// Each read increments the shared count first and then returns the new value, so reading
        /// this property has a side effect. With a count of 4, two reads give 5 and 6.
        /// </summary>
        public override int Value
        {
          get
          {
            if (!(Parent is CounterItem))
              throw new Exception("Invalid parent");
            ((PatternCounterItem.CounterItem)Parent)._countValue++;
            return base.Value;
          }
        }
      }

      private readonly PatternCounterItem _patternCounterItem;
      /// <summary>
      /// Shared by both child fields. It starts at Start, one below the user-facing start.
      /// </summary>
      private int _countValue;
      public CounterItem(PatternCounterItem patternCounterItem)
      {
        _patternCounterItem = patternCounterItem;
        var value = new CounterValueItem();
        Children.Add(value);
        var inc = new CounterIncrementItem();
        Children.Add(inc);
        _countValue = _patternCounterItem.Start;
      }

      public CounterValueItem Value
      {
        get
        {
          return this.GetChild<CounterValueItem>();
        }
      }

      public CounterIncrementItem Increment
      {
        get
        {
          return this.GetChild<CounterIncrementItem>();
        }
      }

      public override string Text { get { return _patternCounterItem.Text; } }
      public override string Name { get { return _patternCounterItem.Name; } }
      public override IEnumerable<Enum> Images { get { return _patternCounterItem.Images; } }
    }
    public PatternCounterItem()
    {
      Text = Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Счетчик);
    }
    public override IEnumerable<Enum> Images
    {
      get
      {
        return
          new List<Enum>(new Enum[] { Platform.Images.ElementAccesDenied, });
      }
    }
    [Prisarix.Reflection.PropertyOrder(1)]
    [Prisarix.Reflection.Property(Text = Prisarix.PlatformLocalizationDictionary.Описание)]
    [Prisarix.Studio.Reflection.ItemPropertySerializable]
    public override string Description
    {
      get => base.Description;
      // Text is composed from Name and Description, so a change to either raises a text change.
      set
      {
        base.Description = value;
        OnTextChanged();
      }
    }

    [Prisarix.Reflection.PropertyOrder(2)]
    [Prisarix.Studio.Reflection.ItemPropertySerializable]
    [Prisarix.Reflection.Property(Text = KitLocalizationDictionary.ОбозначениеСчетчика, EditorType = typeof(RenameEditor))]
    public override string Name
    {
      get => base.Name;
      set
      {
        base.Name = value;
        OnTextChanged();
      }
    }
    public string NameRenameDescription
    {
      get
      {
        return string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.ДляКолонкиДокумента__0__), Text);
      }
    }
    /// <summary>
    /// Sets the new name, then walks the parent PatternItem's subtree and has every
    /// PatternTableColumnItem rebuild its output mask from its parts. Expects the parent to be a
    /// PatternItem.
    /// </summary>
    public void RenameName(string oldValue, string newValue)
    {
      var parentItem = Parent as PatternItem;
      Name = newValue;
      RenameNameRecursive(parentItem, oldValue, newValue);
    }

    /// <summary>
    /// Recurses into every composite child, so columns nested at any depth are reached.
    /// </summary>
    private void RenameNameRecursive(Prisarix.Studio.Tree.IItemComposite composite, string oldValue, string newValue)
    {
      foreach (var item in composite.Children)
      {
        var tableColParent = item as PatternTableColumnItem;
        tableColParent?.PutTogetherDocumentOutputMaskFromParts();
        var compositeItem = item as Prisarix.Studio.Tree.IItemComposite;
        if (compositeItem != null)
          RenameNameRecursive(compositeItem, oldValue, newValue);
      }
    }

    /// <summary>
    /// Stored zero-based offset; StartPrp shows and edits this value plus one.
    /// </summary>
    [Prisarix.Studio.Reflection.ItemPropertySerializable]
    public int Start { get; set; }
    [Prisarix.Reflection.PropertyOrder(3)]
    [Prisarix.Reflection.Property(Text = KitLocalizationDictionary.НачальноеЗначениеСчетчика)]
    public int StartPrp
    {
      get { return Start + 1; }
      set
      {
        // Setting the start resets the counter: the next Counter access builds a fresh CounterItem
        // from the new Start.
        Start = value-1;
        _counter = null;
      }
    }

    public override string Text
    {
      get
      {
        return string.Format(Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Счетчик__0____1_),
                             Name, Description);
      }
    }

    public override string Category
    {
      get { return Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Счетчики); }
    }

    /// <summary>
    /// Offers a single delete command regardless of isReadOnly.
    /// </summary>
    public override List<Prisarix.Studio.Tree.ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
      var result = new List<Prisarix.Studio.Tree.ContextMenuCommandItem>();
      var itemRmColumn = new Prisarix.Studio.Tree.ContextMenuCommandItem("removeCounter", Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.УдалитьСчетчик))
      {
        Image = Platform.Images.DeleteButton,
        ClickDelegate = RemoveCounterClick,
        DisplayStyle = Prisarix.Studio.Tree.ItemDisplayStyle.Image,
      };
      result.Add(itemRmColumn);
      return result;
    }

    /// <summary>
    /// Detaches this counter from its parent, if it has one.
    /// </summary>
    private void RemoveCounterClick(Prisarix.Studio.Tree.MenuItemClickEventArgs eventArgs)
    {
      var parent = this.Parent;
      parent?.Children.Remove(this);
    }
    public CounterItem Counter
    {
      get
      {
        return _counter ?? (_counter = new CounterItem(this));
      }
    }
  }
}
