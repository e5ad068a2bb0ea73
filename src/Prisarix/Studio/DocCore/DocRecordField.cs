/*
 * Holds one cell of a document record. The cell is either a document-column field whose text is
 * set from outside, or a table-column field computed once from a source object and the column's
 * mask. Text columns join the mask's literal parts with field values read from the object, and
 * numeric add-columns read one number. GetProcessedValue turns that value into output text through
 * the column expression, rounding and the output mask, which can pull in other fields of the same
 * DocRecord. CompareTo sorts on the raw value captured while the text was built.
 */
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.IFaces;
using Prisarix.Utils;

namespace Prisarix.Studio.DocCore
{
  public sealed class DocRecordField : IComparable<DocRecordField>
  {
    /// <summary>
    /// Raw field value, captured only when the mask is a single field. Otherwise it stays null, so
    /// sorting falls back to text.
    /// </summary>
    object _objectValue;
    private readonly object _item;

    public string StringValue { get; set; } = string.Empty;

    public DocRecordField(PatternDocumentColumnItem columnItem)
    {
      Guard.ThrowIf.Argument.IsNull(columnItem, nameof(columnItem));
      DocumentColumnItem = columnItem;
    }

    public DocRecordField(object item, PatternTableColumnItem columnItem)
    {
      Guard.ThrowIf.Argument.IsNull(columnItem, nameof(columnItem));
      _item = item;
      TableColumnItem = columnItem;
      // EDIT and NOT_CATEGORIZE columns get text, and ADD columns get text or a number depending
      // on AddColumnType. Any other type leaves both values at their defaults.
      if (columnItem.ColumnType == PatternGroupColumnType.EDIT)
      {
        StringValue = GetStringValue();
      }
      if (columnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE)
      {
        StringValue = GetStringValue();
      }
      if (columnItem.ColumnType == PatternGroupColumnType.ADD)
      {
        if (columnItem.AddColumnType == PatternGroupAddColumnType.STRING)
        {
          StringValue = GetStringValue();
        }
        if (columnItem.AddColumnType == PatternGroupAddColumnType.DIGITAL)
        {
          DoubleValue = GetDigitalValue();
        }
      }
    }

    /// <summary>
    /// Needs a document-column field, because DocumentColumnItem is null for table-column ones.
    /// </summary>
    public DocRecordFieldItem GetItem()
    {
      return new DocRecordFieldItem {
        ColumnName = DocumentColumnItem.Text,
        Value = StringValue
      };
    }

    /// <summary>
    /// A table column's PropertyDocumentColumn wins over the document column's Text. A field with
    /// neither throws.
    /// </summary>
    public string DocFieldName
    {
      get
      {
        if (TableColumnItem != null) {
          return TableColumnItem.PropertyDocumentColumn;
        }
        if (DocumentColumnItem != null) {
          return DocumentColumnItem.Text;
        }
        throw new Exception("Invalid field");
      }
    }
    private PatternDocumentColumnItem DocumentColumnItem { get; }

    public bool IsOriginalValue { get; set; }

    public string OriginalValue { get; set; }

    public double DoubleValue { get; set; }

    public PatternTableColumnItem TableColumnItem { get; set; }

    /// <summary>
    /// Only a single-part mask yields a number; any other mask gives 0.0. A literal part is parsed
    /// as text. A field part is read from _item, unboxed directly for double properties and parsed
    /// from its text otherwise.
    /// </summary>
    private double GetDigitalValue()
    {
      var retVal = 0.0;
      Guard.ThrowIf.Field.IsNull(TableColumnItem, nameof(TableColumnItem));
      var maskParts = TableColumnItem!.MaskParts;
      Guard.ThrowIf.Variable.IsNull(maskParts, nameof(maskParts));
      if (maskParts.Count != 1) {
        return retVal;
      }
      var maskPart = maskParts[0];
      Guard.ThrowIf.Variable.IsNull(maskPart, nameof(maskPart));
      if (!maskPart.IsValue) {
        var partOfMaskPart = maskPart.Part;
        Guard.ThrowIf.Variable.IsNull(partOfMaskPart, nameof(partOfMaskPart));
        DoubleParser.TryParse(partOfMaskPart, out retVal); 
        return retVal;
      }
      if (maskPart.Tag is not DocSchemaTableField docSchemaTableField) {
        return retVal;
      }
      var value = docSchemaTableField.GetValue(_item);
      if (value == null) {
        return retVal;
      }
      if (docSchemaTableField.PropertyInfo?.PropertyType == typeof(double)) {
        return (double) value;
      }
      DoubleParser.TryParse(value.ToString(), out retVal);
      return retVal;
    }

    /// <summary>
    /// Only NOT_CATEGORIZE columns get substitutes for empty field text, and only when _item
    /// implements IDocEmptyFieldValueProvider.
    /// </summary>
    private string GetStringValue()
    {
      var emptyFieldValueProvider = TableColumnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE
        ? _item as IDocEmptyFieldValueProvider
        : null;
      return GetValue(_item, TableColumnItem.MaskParts, emptyFieldValueProvider, out _objectValue);
    }
    public static string GetValue(object item, List<Utils.MaskPart> maskParts, out object sortValue)
    {
      Guard.ThrowIf.Argument.IsNull(maskParts, nameof(maskParts));
      return GetValue(item, maskParts, null, out sortValue);
    }
    /// <summary>
    /// Appends literal parts as they are and the text of each DocSchemaTableField value part; other
    /// value parts add nothing. For example, literal 'No. ' followed by a field holding 7 gives
    /// 'No. ' plus the text of 7 and no sortValue. A mask of only that field also returns the raw 7
    /// as sortValue.
    /// </summary>
    private static string GetValue(object item, List<Utils.MaskPart> maskParts, IDocEmptyFieldValueProvider emptyFieldValueProvider, out object sortValue)
    {
      sortValue = null;
      var retVal = string.Empty;
      // ReSharper disable LoopCanBeConvertedToQuery
      foreach (var maskPart in maskParts) {
        if (!maskPart.IsValue) {
          retVal += maskPart.Part;
          continue;
        }
        if (maskPart.Tag is not DocSchemaTableField docSchemaTableField) {
          continue;
        }
        var value = docSchemaTableField.GetValue(item);
        var strValue = value == null ? null : ToText(value);
        if (string.IsNullOrEmpty(strValue) && emptyFieldValueProvider != null) {
          strValue = EmptyFieldValueOf(emptyFieldValueProvider, docSchemaTableField);
        }
        retVal += strValue;
        if (maskParts.Count == 1) {
          sortValue = value;
        }
      }
      // ReSharper restore LoopCanBeConvertedToQuery
      return retVal;
    }

    private static string ToText(object fieldValue)
    {
      var enumType = fieldValue.GetType();
      return !enumType.IsEnum ? Utils.Converter.ToString(fieldValue) : Prisarix.Reflection.EnumManager.GetStringValue(enumType, fieldValue);
    }

    /// <summary>
    /// The provider is asked about the outermost parent schema field's property. If that field has
    /// no PropertyInfo, the result is null.
    /// </summary>
    private static string EmptyFieldValueOf(IDocEmptyFieldValueProvider provider, DocSchemaTableField field)
    {
      var checkField = field;
      while (checkField.Parent is DocSchemaTableField parentField)
        checkField = parentField;
      var propertyInfo = checkField.PropertyInfo;
      return propertyInfo == null ? null : provider.GetEmptyFieldValue(propertyInfo);
    }

    public object ObjectValue
    {
      get
      {
        return _objectValue;
      }
      set
      {
        _objectValue = value;
      }
    }

    /// <summary>
    /// Without an output mask, returns Value. Otherwise each value part names another field of
    /// record by text and inserts that field's Value. If record has no such field, the part's own
    /// text is inserted instead.
    /// </summary>
    public string GetProcessedValue(DocRecord record)
    {
      Guard.ThrowIf.Argument.IsNull(record, nameof(record));
      var retVal = string.Empty;
      if (string.IsNullOrEmpty(TableColumnItem.DocumentOutputMask))
      {
        return Value;
      }
      foreach (var maskPart in TableColumnItem.DocumentOutputMaskParts)
      {
        if (!maskPart.IsValue)
        {
          retVal += maskPart.Part;
          continue;
        }
        var field = record.GetFieldByText(maskPart.Part);
        if (field == null)
        {
          retVal += maskPart.Part;
        }
        else
        {
          retVal += field.Value;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Text columns return StringValue. Other columns run DoubleValue through the expression and
    /// optional rounding. A NaN result may be replaced by the item's converter text; otherwise
    /// DoubleParser formats the number.
    /// </summary>
    private string Value
    {
      get
      {
        if (TableColumnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE)
        {
          return StringValue;
        }
        if (TableColumnItem.ColumnType == PatternGroupColumnType.EDIT)
        {
          return StringValue;
        }
        if (TableColumnItem.AddColumnType == PatternGroupAddColumnType.STRING)
        {
          return StringValue;
        }
        var retValue = CalculateResultValue();
        if (TableColumnItem.RoundType != RoundEnum.NotRound)
        {
          retValue = RoundRetValue(retValue);
        }
        if (double.IsNaN(retValue) && _item is IDocFieldNanDoubleValueConverter converter) {
          var converted = converter.Convert(retValue);
          if (converted != null)
            return converted;
        }
        return DoubleParser.ToString(retValue);
      }
    }

    private double RoundRetValue(double retValue)
    {
      return RoundExtent.RoundValue(retValue, TableColumnItem.RoundType, TableColumnItem.RoundPrecision);
    }

    /// <summary>
    /// Binds every symbol before running the expression. PatternTableColumnItemResultValue gets
    /// DoubleValue, and every other name must map to a coefficient property read from _item, or an
    /// exception is thrown. With no item, column or expression, DoubleValue is returned unchanged.
    /// The result is unboxed as double.
    /// </summary>
    private double CalculateResultValue()
    {
      if (_item == null)
        return DoubleValue;
      if (TableColumnItem == null)
        return DoubleValue;
      var expr = TableColumnItem.Expression;
      if (expr == null)
        return DoubleValue;
      // ReSharper disable LoopCanBeConvertedToQuery
      foreach (var symbol in expr.SymbolTable) {
        if (symbol.Name == "PatternTableColumnItemResultValue") {
          symbol.Value = DoubleValue;
          continue;
        }
        var propertyInfo = TableColumnItem.GetCoefTableField(symbol.Name);
        if (propertyInfo == null) {
          throw new Exception("Invalid Property info");
        }
        symbol.Value = propertyInfo.GetValue(_item);
      }
      return (double)expr.Execute();
      // ReSharper restore LoopCanBeConvertedToQuery
    }

    /// <summary>
    /// Non-string comparable sort values compare directly, and a null sort value sorts before such
    /// a value. Failing that, DIGITAL add-columns compare by DoubleValue and the rest by
    /// StringNumberCompareHelper on the text.
    /// </summary>
    public int CompareTo(DocRecordField other)
    {
      Guard.ThrowIf.Argument.IsNull(other, nameof(other));
      if (ObjectValue == null && other.ObjectValue is IComparable comparable && comparable is not string)
      {
        return -1;
      }
      if (ObjectValue != null && ObjectValue is not string && ObjectValue is IComparable comparableObjectValue) {
        return other.ObjectValue == null ? 1 : comparableObjectValue.CompareTo(other.ObjectValue);
      }
      if (TableColumnItem is {ColumnType: PatternGroupColumnType.ADD, AddColumnType: PatternGroupAddColumnType.DIGITAL})
      {
        return DoubleValue.CompareTo(other.DoubleValue);
      }
      return StringNumberCompareHelper.Compare(StringValue, other.StringValue);
    }
  }
}
