namespace Prisarix.CAE.Report._Common;

using Prisarix.Studio.Solution;

/// <summary>
/// Интерфейс для обобщения отображения разных групп документов в общем дереве проекта.
/// </summary>
public interface IReportDocument : IObjectItem, IStampDocument, ISetDocument
{
	/// <summary>
	/// Признак того, что этот документ является корневым для своего типа.
	/// </summary>
	bool IsRootDocument { get; }

	/// <summary>
	/// Проперти на установку видимости полей штампа в Properties окне.
	/// </summary>
	bool IsStampDataVisible { get; }
}
