/*
 * Names one setting item.
 */
namespace Prisarix.Utils;

public interface ISettingItem
{
	string SettingName
	{
		get;
	}
}
