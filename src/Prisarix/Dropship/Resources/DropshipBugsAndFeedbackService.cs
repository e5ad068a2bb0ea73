/*
 * Adapts feedback bug parameters to BugsService.AddBug. The exception text becomes the summary,
 * and the exception, inner exception and stack trace, joined by newlines, become the description.
 * The comment and e-mail, joined by a newline, go into the comment field.
 */
using System;
using Prisarix.RBim.Feedback.Command;
using Prisarix.Utils.BugsService;

namespace Prisarix.Dropship.Resources;

public sealed class DropshipBugsAndFeedbackService : IBugsAndFeedbackService
{
	#region Fields
	private readonly BugsService _bugsService;
	#endregion

	#region ctors
	public DropshipBugsAndFeedbackService(BugsService bugsService)
	{
		Guard.ThrowIf.Argument.IsNull(bugsService, nameof(bugsService));
		_bugsService = bugsService;
	}
	#endregion

	#region Public methods
	public void AddBug(BugParams bugParams)
	{
		Guard.ThrowIf.Argument.IsNull(bugParams, nameof(bugParams));
		var description = $"{bugParams.Exception}\n{bugParams.InnerException}\n{bugParams.StackTrace}";
		// A null Comment or Email concatenates as empty text, so the comment argument is never
		// null and passes BugsService's guard.
		_bugsService.AddBug(bugParams.Exception, description, bugParams.Environment, bugParams.Comment + "\n" + bugParams.Email);
	}
	#endregion
}
