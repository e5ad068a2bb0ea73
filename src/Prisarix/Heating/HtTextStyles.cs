/*
 * Names text styles as static string keys whose values equal their property names, so callers
 * refer to a style by property instead of repeating the literal.
 */
namespace Prisarix.Heating;

public class HtTextStyles
{
	/// <summary>
	/// Unlike the others this is computed on each read rather than stored, but it returns the same
	/// literal every time, so callers see no difference.
	/// </summary>
	public static string TEXT_ELEMENT_STYLE => "TEXT_ELEMENT_STYLE";
	public static string EQUIP_CONT_STYLE  {get;} = "EQUIP_CONT_STYLE";
	public static string EQUIP_HEAD_STYLE   {get;} = "EQUIP_HEAD_STYLE";
	public static string CALC_CONT_STYLE   {get;} = "CALC_CONT_STYLE";
	public static string CALC_HEAD_STYLE   {get;} = "CALC_HEAD_STYLE";
	public static string DOCSLIST_CONT_STYLE   {get;} = "DOCSLIST_CONT_STYLE";
	public static string DOCSLIST_HEAD_STYLE   {get;} = "DOCSLIST_HEAD_STYLE";
	public static string DRAWINGSLIST_CONT_STYLE   {get;} = "DRAWINGSLIST_CONT_STYLE";
	public static string DRAWINGSLIST_HEAD_STYLE   {get;} = "DRAWINGSLIST_HEAD_STYLE";
	public static string ROOM_EXPLICATION_CONT_STYLE   {get;} = "ROOM_EXPLICATION_CONT_STYLE";
	public static string ROOM_EXPLICATION_HEAD_STYLE   {get;} = "ROOM_EXPLICATION_HEAD_STYLE";
	public static string CABEL_DICT_CONT_STYLE   {get;} = "CABEL_DICT_CONT_STYLE";
	public static string CABEL_DICT_HEAD_STYLE   {get;} = "CABEL_DICT_HEAD_STYLE";
	public static string TEXT_STYLE   {get;} = "TEXT_STYLE";
	public static string TABLE_TEXT_STYLE  {get;} = "TABLE_TEXT_STYLE";
}
