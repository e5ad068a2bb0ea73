using System.Collections.Generic;
namespace Prisarix.Studio.AutoTest;

/// <summary>
/// Тест
/// </summary>
public interface IAutoTestItem
{
	AutoTestStatusEnum AutoTestStat
	{
		get;
	}

	/// <summary>
	/// Запускает тест
	/// </summary>
	void RunTest();

	/// <summary>
	/// Заголовок теста
	/// </summary>
	string Text
	{
		get;
		set;
	}

	/// <summary>
	/// Сообщение
	/// </summary>
	string TestMessage
	{
		get;
	}

	/// <summary>
	/// Settable List, so the whole message list can be replaced, not only appended to.
	/// </summary>
	List<TestMessage> TestMessages
	{
		get;
		set;
	}

	/// <summary>
	/// Milliseconds as a long.
	/// </summary>
	long ElapsedMilliseconds
	{
		get;
	}
}
