/*
 * Bundles ten configurable texts about attached images, checking at construction that none is null
 * and storing each one as returned by ModelTexts.NotBlank.
 */
namespace Prisarix.AgentChat.Conversations;

using System;
using Guard;

internal sealed record AttachedImageTexts
{
	/// <summary>
	/// Every argument is required, and a null one is rejected before any property is set.
	/// </summary>
	public AttachedImageTexts(string mark, string unsupported, string omitted, string tool, string shown, string fileMissing, string numberMissing, string unreadable, string resultOmitted, string resultOverBudget)
	{
		ThrowIf.Argument.IsNull(mark);
		ThrowIf.Argument.IsNull(unsupported);
		ThrowIf.Argument.IsNull(omitted);
		ThrowIf.Argument.IsNull(tool);
		ThrowIf.Argument.IsNull(shown);
		ThrowIf.Argument.IsNull(fileMissing);
		ThrowIf.Argument.IsNull(numberMissing);
		ThrowIf.Argument.IsNull(unreadable);
		ThrowIf.Argument.IsNull(resultOmitted);
		ThrowIf.Argument.IsNull(resultOverBudget);
		Mark = ModelTexts.NotBlank(mark);
		// The mark is a template: it must contain the literal {number} placeholder, matched
		// ordinally and case-sensitively, or construction fails with ArgumentException. The check
		// runs on the raw argument after NotBlank has been applied to it.
		if (!mark.Contains("{number}", StringComparison.Ordinal))
		{
			throw new ArgumentException("The image mark must contain {number}.", nameof(mark));
		}

		Unsupported = ModelTexts.NotBlank(unsupported);
		Omitted = ModelTexts.NotBlank(omitted);
		Tool = ModelTexts.NotBlank(tool);
		Shown = ModelTexts.NotBlank(shown);
		FileMissing = ModelTexts.NotBlank(fileMissing);
		NumberMissing = ModelTexts.NotBlank(numberMissing);
		Unreadable = ModelTexts.NotBlank(unreadable);
		ResultOmitted = ModelTexts.NotBlank(resultOmitted);
		ResultOverBudget = ModelTexts.NotBlank(resultOverBudget);
	}

	public string Mark { get; }

	public string Unsupported { get; }

	public string Omitted { get; }

	public string Tool { get; }

	public string Shown { get; }

	public string FileMissing { get; }

	public string NumberMissing { get; }

	public string Unreadable { get; }

	public string ResultOmitted { get; }

	public string ResultOverBudget { get; }
}
