/*
 * Describes how objects of MarkType are marked, using two things: a mask of literal text with
 * names in angle brackets, and the type's properties tagged with MarkableAttribute. Setting Mask
 * reparses it into Parts and IsValue. LoadFields collects the tagged properties into Fields with
 * localized captions, and GetProperty finds a field by its caption. MarkType must therefore be set
 * and LoadFields run before lookups can succeed.
 */
using Prisarix.Reflection;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.CAE.Model.Localization;

namespace Prisarix.CAE.Model.Markable {
  public class MarkableInfo {
    public System.Type MarkType { get; set; }

    [ColumnInfo(Name = "Text", Text = PlatformLocalizationDictionary.ИмяПоля, ReadOnly = true, ColumnNumber = 0, Width = 40)]
    public string Text { get; set; }

    private string _mask = string.Empty;
    [ColumnInfo(Name = "Mask", Text = KitLocalizationDictionary.Маска, ReadOnly = true, ColumnNumber = 1, Width = 40)]
    public virtual string Mask {
      get { return _mask; }
      set {
        _mask = value;
        // Parsing on every set keeps Parts and IsValue in step with the mask; a null or empty mask
        // leaves both lists empty.
        ParseMask();
      }
    }

    [ColumnInfo(Name = "IsDoAutoMarking", Text = CaeModelLocalizationDictionary.Авт_Марк, ColumnNumber = 2, Width = 20)]
    public bool IsDoAutoMarking { get; set; } = true;

    [ColumnInfo(Name = "VariantId", Text = "VariantId", ColumnNumber = 3, Width = 0, Visible = false)]
    public string VariantId { get; set; } = string.Empty;

    /// <summary>
    /// LoadFields appends here without clearing, so each call adds the tagged properties again.
    /// </summary>
    public System.Collections.Generic.List<MarkFieldInfo> Fields { get; } = new();

    public sealed class MarkFieldInfo: Studio.Tree.Item {
      public System.Reflection.PropertyInfo MarkPropertyInfo { get; set; }
      private MarkableAttribute _markAttr;

      public MarkableAttribute MarkAttr {
        get { return _markAttr; }
        set {
          _markAttr = value;
          Text = LocalizationManager.Localize(_markAttr.Text);
        }
      }

      public override System.Collections.Generic.IEnumerable<System.Enum> Images {
        get {return new System.Collections.Generic.List<System.Enum> { Platform.Images.Pin_16X};}
      }
    }

    public void LoadFields() {
      var infos = DocSchemaTable.GetPublicProperties(MarkType);
      foreach (var propertyInfo in infos) {
        var attrArray = propertyInfo.GetCustomAttributes(typeof(MarkableAttribute), true);
        if (attrArray.Length > 0) {
          this.AddField(propertyInfo, attrArray[0] as MarkableAttribute);
        }
      }
    }

    private void AddField(System.Reflection.PropertyInfo info, MarkableAttribute markableAttribute) {
      MarkFieldInfo mi = new MarkFieldInfo() { MarkAttr = markableAttribute, MarkPropertyInfo = info };
      Fields.Add(mi);
    }

    /// <summary>
    /// Parallel lists: IsValue[i] is true when Parts[i] was written between angle brackets.
    /// </summary>
    public readonly System.Collections.Generic.List<string> Parts = new();
    public readonly System.Collections.Generic.List<bool> IsValue = new();

    /// <summary>
    /// Splits the mask into literal text and bracketed names; for example,
    /// "A-&lt;Num&gt;.&lt;Floor&gt;" gives Parts A-, Num, ., Floor and IsValue false, true, false,
    /// true.
    /// </summary>
    public void ParseMask() {
      Parts.Clear();
      IsValue.Clear();

      // Reads through the virtual Mask, so an override such as MarkableInfoWrp's is what gets
      // parsed, not _mask.
      var mask = Mask;
      while (!string.IsNullOrEmpty(mask)) {
        var i = mask.IndexOf("<", System.StringComparison.Ordinal);
        if (i == -1) {
          Parts.Add(mask);
          IsValue.Add(false);
          break;
        }

        if (i != 0) {
          Parts.Add(mask.Substring(0, i));
          IsValue.Add(false);
        }

        // A "<" at the very end stops parsing with nothing added.
        if (i + 1 >= mask.Length) { break; }
        mask = mask.Substring(i + 1, mask.Length - i - 1);

        i = mask.IndexOf(">", System.StringComparison.Ordinal);
        // An unclosed "<" drops everything after it, so "ab<cd" yields only the part ab.
        if (i == -1) { break; }

        if (i != 0) {
          Parts.Add(mask.Substring(0, i));
          IsValue.Add(true);
        }
        mask = mask.Substring(i + 1, mask.Length - i - 1);
      }
    }

    public int ObjectCounter { get; set; }

    public MarkFieldInfo GetProperty(string part) {
      foreach (var fieldInfo in Fields) {
        // Compares against the caption as localized now, ordinally, and returns the first match or
        // null.
        if (LocalizationManager.Localize(fieldInfo.MarkAttr.Text).Equals(part)) {
          return fieldInfo;
        }
      }
      return null;
    }
  }
}
