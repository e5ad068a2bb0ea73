using System;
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
        // A null value yields an empty condition, which composite filters still wrap as "()".
        if (Value == null)
        {
            return ret;
        }
        // Booleans and strings always use "=", whatever FilterType is set.
        if (Value is bool)
        {
            return " " + FieldName + " = " + Value + " ";
        }

        if (Value is string)
        {
            // Single quotes are doubled, so O'Neil becomes 'O''Neil'.
            return " " + FieldName + " = '" + Value.ToString().Replace("'", "''") + "' "; 
        }
        var value = Value;
        if (Value is double)
        {
            // A comma decimal separator from the current culture is replaced by a dot, e.g. 1,5
            // becomes 1.5.
            value = Value.ToString().Replace(',', '.');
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
