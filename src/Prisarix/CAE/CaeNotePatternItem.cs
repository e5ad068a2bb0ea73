/*
 * Defines a note pattern item whose child rows are rebuilt from a fixed set chosen by the note
 * view type. The constructor sets defaults and then builds the rows for the Line type. Setting
 * NoteViewTypeProp rebuilds the rows, while NoteViewType itself only stores the value. ArrowType
 * reads HasOutLine, so the visible arrow depends on the order in which these are set. Copy carries
 * the settings over, and GetOrientation reads the slope-direction row that only the Limit type
 * creates.
 */
using System;

using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Localization;
using Prisarix.Acad.Ifaces;
using Prisarix.Platform.Localization;
using Prisarix.Kit;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.NoteCore;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE
{
  [ItemSerializable]
  [CategoryOrders(
    PlatformLocalizationDictionary.Общие, 2,
    PlatformLocalizationDictionary.Выноска, 1, 
    PlatformLocalizationDictionary.Текст, 3)]
  public sealed class CaeNotePatternItem : NotePatternItem, ICaeNotePatternItem
  {
    /// <summary>
    /// Keeps the chosen arrow even while HasOutLine is false; the ArrowType getter hides it in that
    /// case.
    /// </summary>
    private AcadNoteLineArrow _arrowType;

    /// <summary>
    /// ArrowType is set to Closed here, but HasOutLine starts false, so ArrowType reads NoUse until
    /// an outline is turned on. ReinitChildren runs last so that the rows match the Line type set
    /// just above.
    /// </summary>
    public CaeNotePatternItem()
    {
      TextStyle = string.Empty;
      AllowAddPipelines = false;
      NoteViewType = CadNoteTypeList.Line;
      ArrowType = AcadNoteLineArrow.Closed;
      ReinitChildren();
    }

    /// <summary>
    /// Plain stored value used for serialization; assigning it does not touch Children, so rows
    /// built for an earlier type stay until ReinitChildren runs.
    /// </summary>
    [ItemPropertySerializable]
    public CadNoteTypeList NoteViewType { get; set; }

    [PropertyOrder(201)]
    [Property(Text = PlatformLocalizationDictionary.ТипНадписи, Category=PlatformLocalizationDictionary.Общие)]
    public CadNoteTypeList NoteViewTypeProp
    {
      get { return NoteViewType; }
      // The equality check keeps the existing rows and their edited text when the same type is
      // picked again, because a rebuild discards them.
      set
      {
        if (NoteViewType == value)
          return;

        NoteViewType = value;
        ReinitChildren();
      }
    }

    /// <summary>
    /// Clears all rows and then adds the set for the current type: one row for Line, MText and
    /// MList (a list row for MList), two for TwoLine, three for LiderLineTree, and a text row plus
    /// a slope-direction row for Limit.
    /// </summary>
    private void ReinitChildren()
    {
      Children.Clear();

      switch (NoteViewType)
      {
        case CadNoteTypeList.Line:
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Подстановка) });
          break;

        case CadNoteTypeList.TwoLine:
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Подстановка) });
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Статичный_текст) });
          break;

        case CadNoteTypeList.LiderLineTree:
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Обозначение) });
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Подстановка) });
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Статичный_текст) });
          break;

        case CadNoteTypeList.MList:
          Children.Add(new NoteStringListItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Текст_из_базы_данных) });
          break;

        case CadNoteTypeList.MText:
          Children.Add(new NoteStringItem { Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Заголовок) });
          break;

        case CadNoteTypeList.Limit:
          Children.Add(new NoteStringItem {
              Text = LocalizationManager.Localize(PlatformLocalizationDictionary.ПодстановкаПоляЕгобеззначений)
          });

          Children.Add(new NoteSlopeDirectionItem
          {
              Text = LocalizationManagerExtension.GetLocalizedString(CadToolwareLocalizationDictionary.Способ_расположения_возвышения)
          });

          break;

        // Children are already cleared at this point, so an unknown type leaves the item with no
        // rows as well as throwing.
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    [ItemPropertySerializable]
    [PropertyOrder(204)]
    [Property(Text = PlatformLocalizationDictionary.РазделительныеЛинии, Category = PlatformLocalizationDictionary.Общие)]
    public bool HasSplitLine { get; set; }

    [ItemPropertySerializable]
    [PropertyOrder(202)]
    [DynamicPropertyFilter(typeof (NoteSettings.PropertyVisible.PropertyVisible.CaeNotePatternItemHasOutLineIsVisible))]
    [Property(Text = PlatformLocalizationDictionary.ЕстьРамка, Category = PlatformLocalizationDictionary.Общие)]
    public bool HasOutLine { get; set; }
    
    [ItemPropertySerializable]
    [PropertyOrder(203)]
    [DynamicPropertyFilter(typeof(NoteSettings.PropertyVisible.PropertyVisible.CaeNotePatternItemIsHasOutLine))]
    [Property(Text = PlatformLocalizationDictionary.ТипСтрелки, Category = PlatformLocalizationDictionary.Общие)]
    public AcadNoteLineArrow ArrowType
    {
      get
      {
        // Repairs the stored value lazily: with an outline on and NoUse stored, the field becomes
        // Closed, so a later read of ArrowType returns Closed instead of NoUse.
        if (HasOutLine && _arrowType == AcadNoteLineArrow.NoUse)
          _arrowType = AcadNoteLineArrow.Closed;

        return HasOutLine ? _arrowType : AcadNoteLineArrow.NoUse;
      }

      set { _arrowType = value; }
    }

    [ItemPropertySerializable]
    [PropertyOrder(205)]
    [Property(Text = PlatformLocalizationDictionary.ЕстьРамкаВокругНадписи, Category = PlatformLocalizationDictionary.Общие)]
    public bool HasRectBorder { get; set; }

    [ItemPropertySerializable]
    [PropertyOrder(206)]
    [Property(Text = PlatformLocalizationDictionary.СкрыватьФон, Category = PlatformLocalizationDictionary.Общие)]
    public bool HideBackground { get; set; }

    [ItemPropertySerializable]
    [PropertyOrder(207)]
    [DynamicPropertyFilter(typeof(NoteSettings.PropertyVisible.PropertyVisible.NoteViewTypePropIsMlistType))]
    [Property(Text = PlatformLocalizationDictionary.ЛинииПолки, Category = PlatformLocalizationDictionary.Общие)]
    public bool HasShelfLines { get; set; }

    [ItemPropertySerializable]
    [PropertyOrder(203)]
    [Property(Text = PlatformLocalizationDictionary.ВысотаТекста, Category=PlatformLocalizationDictionary.Текст)]
    public double TextHeight { get; set; }

    [ItemPropertySerializable]
    [PropertyOrder(201)]
    [Property(Text = PlatformLocalizationDictionary.Стиль, TypeConverter = typeof(Acad.Design.TextStyleValuesProvider), Category = PlatformLocalizationDictionary.Текст)]
    public string TextStyle { get; set; }

    /// <summary>
    /// Adds nothing; the rows come from ReinitChildren instead.
    /// </summary>
    public override void CreateDefault() { }

    /// <summary>
    /// Refuses every item, so rows change only when the note view type changes.
    /// </summary>
    public override bool AllowRemoveChild(NoteItem item)
    {
      return false;
    }
    
    public override IItem Copy()
    {
      // HasOutLine is copied before ArrowType, so the copy's getter sees the right outline state.
      // When HasOutLine is false, ArrowType reads NoUse, and NoUse is what the copy stores.
      // NoteViewType goes through the plain property, so no rebuild happens on the copy.
      var It = base.Copy() as CaeNotePatternItem;
      It.HasOutLine = HasOutLine;
      It.HasRectBorder = HasRectBorder;
      It.HasShelfLines = HasShelfLines;
      It.HasSplitLine = HasSplitLine;
      It.ArrowType = ArrowType;
      It.HideBackground = HideBackground;
      It.NoteViewType = NoteViewType;
      It.TextHeight = TextHeight;
      It.TextStyle = TextStyle;

      return It;
    }

    public LeftModeType GetOrientation(object obj)
    {
      // Only the Limit type adds a slope-direction row, so every other type returns NoDefine here;
      // otherwise the result comes from that row's Process on the given object.
      var slopeDircItem = GetChild<NoteSlopeDirectionItem>();
      return slopeDircItem == null ? LeftModeType.NoDefine : slopeDircItem.Process(obj);
    }
  }
}
