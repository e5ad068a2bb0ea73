/*
 * Progress shared with the running work: a value out of a maximum, for example 25 of 100, plus a
 * text, a header text and a cancellation token.
 */
using System.Threading;


namespace Prisarix.Studio.Forms;

public interface IProgressState
{
	int ProgressValue { get; set; }

	int ProgressMaximum { get; set; }

	string ProgressText { get; set; }

	string ProgressHeaderText { get; set; }

	CancellationToken CancellationToken { get; }
}
