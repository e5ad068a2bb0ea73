using System;
using System.Globalization;
namespace Prisarix.Data
{
///<summary>
/// Класс DataFilterAtom представляет
///фильтр в виде Value Object
///</summary>
public class DataFilterAtom : DataFilter
{
	///<summary>
	/// конструктор
	///</summary>
	public DataFilterAtom()
	{
	}
    /// <summary>
    /// Shorthand for an equality condition.
    /// </summary>
    public DataFilterAtom(String field, Object value)
        : this(field, value, DataFilterType.Equals)
    {
    }

	///<summary>
	/// конструктор
	///</summary>
	public DataFilterAtom(String fieldName, Object value, DataFilterType operation):this()
	{
		// Field names are wrapped in square brackets; the name itself is not escaped.
		FieldName = "[" + fieldName +"]";
        Value = value;
        FilterType = operation;
	}

	///<summary>
	/// Возвращает сформированный фильтр
	///</summary>
	public override String GetFilter()
	{
        String ret = String.Empty;
        // A null value is tested with IS NULL, or IS NOT NULL for NotEquals, since a comparison
        // with null is never true; with any other FilterType it yields an empty condition.
        if (Value == null)
        {
            return FilterType == DataFilterType.Equals ? " " + FieldName + " IS NULL "
                : FilterType == DataFilterType.NotEquals ? " " + FieldName + " IS NOT NULL " : ret;
        }
        var value = Value;
        // Strings are quoted; booleans and strings use the set FilterType too.
        if (Value is string)
        {
            // Single quotes are doubled, so O'Neil becomes 'O''Neil'.
            value = "'" + Value.ToString().Replace("'", "''") + "'";
        }
        if (Value is DateTime)
        {
            value = "'" + ((DateTime)Value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
        }
        if (Value is double || Value is float || Value is decimal)
        {
            // Numbers are written with the invariant culture, so the decimal separator is
            // always a dot, e.g. 1.5.
            value = ((IFormattable)Value).ToString(null, CultureInfo.InvariantCulture);
        }
        var t = " " + FieldName + " ";
        String v = " " + value + " ";

        // An unknown FilterType leaves the result empty.
        switch (FilterType)
        {
            case DataFilterType.Equals:
                ret = t + "=" + v; break;
            case DataFilterType.MoreThan:
                ret = t + ">" + v; break;
            case DataFilterType.LessThan:
                ret = t + "<" + v; break;
            case DataFilterType.LessOrEquals:
                ret = t + "<=" + v; break;
            case DataFilterType.MoreOrEquals:
                ret = t + ">=" + v; break;
            case DataFilterType.NotEquals:
                ret = t + "<>" + v; break;
        }
        return ret;
	}

	#region Properties

	///<summary>
	///Возвращает и задает Имя поля, по которому ведется фильтрация
	///</summary>
	public String FieldName { get; set; }


	///<summary>
	///Значание фильтрации
	///</summary>
	public Object Value { get; set; }

	///<summary>
	///Возвращает и задает тип фильтра
	///</summary>
	public DataFilterType FilterType { get; set; }

	#endregion
}
}
