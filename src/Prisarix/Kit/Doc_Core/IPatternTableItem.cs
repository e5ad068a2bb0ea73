namespace Prisarix.Kit.Doc_Core
{
	/// <summary>
	/// Табличная группа структуры документа: группа, привязанная к таблице схемы по своему имени.
	/// </summary>
	public interface IPatternTableItem : IPatternGroupItem
	{
	}
}
