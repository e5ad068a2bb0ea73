namespace Prisarix.Studio.Forms;

/// <summary>
/// Фабрика по созданию индикаторов прогресса
/// </summary>
public interface IProgressShowerFactory
{
	/// <summary>
	/// options defaults to null; that default is compiled into every call site.
	/// </summary>
	IProgressShower CreateSynchronousInstance(ProgressBarOptions options = null);

	IProgressShower CreateInstance(ProgressBarOptions options = null);
}
