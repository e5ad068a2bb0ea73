using System;
using Prisarix.AgentChat.Memory;
using Prisarix.AgentChat.Search;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Conversations;

/// <summary>The texts the model reads on its own behalf — the instructions, the summary frame, the reminders it emits.</summary>
internal sealed record ModelTexts
{
	/// <summary>Initializes the texts.</summary>
	/// <param name="instructions">The standing instructions (the agent prompt).</param>
	/// <param name="summaryInstructions">The instructions asking for a running summary.</param>
	/// <param name="summaryFrame">The frame wrapped around a running summary; must contain <c>{summary}</c>.</param>
	/// <param name="earlierMessages">A placeholder for the answers no longer carried.</param>
	/// <param name="answerInterrupted">A model-facing reminder that an answer was interrupted.</param>
	/// <param name="answerStopped">A model-facing reminder that an answer was stopped.</param>
	/// <param name="answerFailed">A model-facing reminder that an answer failed.</param>
	/// <param name="callStopped">A model-facing reminder that a tool call was stopped.</param>
	/// <param name="callLimitDeclined">A model-facing reminder that the user declined the continuation of a run.</param>
	/// <param name="callDenied">A model-facing reminder that the user declined a decision of any other kind.</param>
	/// <param name="unknownTool">The result of a call for a tool the loop does not offer.</param>
	/// <param name="toolWithdrawn">The result of a call for a tool withdrawn while the call awaited arguments.</param>
	/// <param name="productError">A result for when the product fails to run.</param>
	/// <param name="toolsetInvalid">A result for a toolset that reports itself invalid.</param>
	/// <param name="identicalCallRefused">The result of a call repeated identically to an earlier one.</param>
	/// <param name="identicalFailureNote">The note appended to a result of an identical failing repeat.</param>
	/// <param name="resultTruncated">The note a tool appends to an oversized result.</param>
	/// <param name="attachment">The frame of an attached file's text, with <c>{name}</c> and <c>{text}</c>.</param>
	/// <param name="attachmentTruncated">The note a file's text carries when it exceeds the size cap.</param>
	/// <param name="messageTruncated">The note a message carries only in the projection, when it exceeds its own size cap.</param>
	/// <param name="image">The lead-in before an attached image, with <c>{name}</c>.</param>
	/// <param name="imageOmitted">The stand-in for an image whose bytes are missing.</param>
	/// <param name="imageOverBudget">The stand-in for an image past the request's image size.</param>
	/// <param name="attachedImages">The shape of a tool's result images.</param>
	/// <param name="memory">The memory module's model texts.</param>
	/// <param name="search">The search module's model texts.</param>
	/// <exception cref="ArgumentNullException">One of the texts is <c>null</c>.</exception>
	/// <exception cref="ArgumentException">
	/// A text is blank; <paramref name="summaryFrame"/> lacks <c>{summary}</c>; or <paramref name="attachment"/> lacks
	/// <c>{text}</c>.
	/// </exception>
	public ModelTexts(
		string instructions, string summaryInstructions, string summaryFrame, string earlierMessages,
		string answerInterrupted, string answerStopped, string answerFailed, string callStopped,
		string callLimitDeclined, string callDenied, string unknownTool, string toolWithdrawn, string productError,
		string toolsetInvalid, string identicalCallRefused, string identicalFailureNote, string resultTruncated,
		string attachment, string attachmentTruncated, string messageTruncated, string image, string imageOmitted,
		string imageOverBudget, AttachedImageTexts attachedImages, MemoryTexts memory, SearchTexts search)
	{
		// Every argument is null-checked first, so a null always raises ArgumentNullException
		// before any ArgumentException about blankness or placeholders.
		Guard.ThrowIf.Argument.IsNull(instructions);
		Guard.ThrowIf.Argument.IsNull(summaryInstructions);
		Guard.ThrowIf.Argument.IsNull(summaryFrame);
		Guard.ThrowIf.Argument.IsNull(earlierMessages);
		Guard.ThrowIf.Argument.IsNull(answerInterrupted);
		Guard.ThrowIf.Argument.IsNull(answerStopped);
		Guard.ThrowIf.Argument.IsNull(answerFailed);
		Guard.ThrowIf.Argument.IsNull(callStopped);
		Guard.ThrowIf.Argument.IsNull(callLimitDeclined);
		Guard.ThrowIf.Argument.IsNull(callDenied);
		Guard.ThrowIf.Argument.IsNull(unknownTool);
		Guard.ThrowIf.Argument.IsNull(toolWithdrawn);
		Guard.ThrowIf.Argument.IsNull(productError);
		Guard.ThrowIf.Argument.IsNull(toolsetInvalid);
		Guard.ThrowIf.Argument.IsNull(identicalCallRefused);
		Guard.ThrowIf.Argument.IsNull(identicalFailureNote);
		Guard.ThrowIf.Argument.IsNull(resultTruncated);
		Guard.ThrowIf.Argument.IsNull(attachment);
		Guard.ThrowIf.Argument.IsNull(attachmentTruncated);
		Guard.ThrowIf.Argument.IsNull(messageTruncated);
		Guard.ThrowIf.Argument.IsNull(image);
		Guard.ThrowIf.Argument.IsNull(imageOmitted);
		Guard.ThrowIf.Argument.IsNull(imageOverBudget);
		Guard.ThrowIf.Argument.IsNull(attachedImages);
		Guard.ThrowIf.Argument.IsNull(memory);
		Guard.ThrowIf.Argument.IsNull(search);

		// Placeholder checks run before any NotBlank call, so a frame that lacks its placeholder
		// raises this message even when it is also blank. The comparison is ordinal, so
		// "{Summary}" fails.
		if (!summaryFrame.Contains("{summary}", StringComparison.Ordinal))
		{
			throw new ArgumentException("The summary frame must contain {summary}.", nameof(summaryFrame));
		}

		// Only {text} is required here; {name} may be missing, and the frame then simply omits the
		// file's name.
		if (!attachment.Contains("{text}", StringComparison.Ordinal))
		{
			throw new ArgumentException("The attachment frame must contain {text}.", nameof(attachment));
		}

		// NotBlank both checks and returns the text, so each assignment also validates; a
		// whitespace-only text such as "  " is rejected with the parameter's own name.
		Instructions = NotBlank(instructions, nameof(instructions));
		SummaryInstructions = NotBlank(summaryInstructions, nameof(summaryInstructions));
		// The summary frame is not passed through NotBlank; containing {summary} already makes it
		// non-blank.
		SummaryFrame = summaryFrame;
		EarlierMessages = NotBlank(earlierMessages, nameof(earlierMessages));
		AnswerInterrupted = NotBlank(answerInterrupted, nameof(answerInterrupted));
		AnswerStopped = NotBlank(answerStopped, nameof(answerStopped));
		AnswerFailed = NotBlank(answerFailed, nameof(answerFailed));
		CallStopped = NotBlank(callStopped, nameof(callStopped));
		CallLimitDeclined = NotBlank(callLimitDeclined, nameof(callLimitDeclined));
		CallDenied = NotBlank(callDenied, nameof(callDenied));
		UnknownTool = NotBlank(unknownTool, nameof(unknownTool));
		ToolWithdrawn = NotBlank(toolWithdrawn, nameof(toolWithdrawn));
		ProductError = NotBlank(productError, nameof(productError));
		ToolsetInvalid = NotBlank(toolsetInvalid, nameof(toolsetInvalid));
		IdenticalCallRefused = NotBlank(identicalCallRefused, nameof(identicalCallRefused));
		IdenticalFailureNote = NotBlank(identicalFailureNote, nameof(identicalFailureNote));
		ResultTruncated = NotBlank(resultTruncated, nameof(resultTruncated));
		// As with the summary frame, the required {text} placeholder already makes this frame
		// non-blank.
		Attachment = attachment;
		AttachmentTruncated = NotBlank(attachmentTruncated, nameof(attachmentTruncated));
		MessageTruncated = NotBlank(messageTruncated, nameof(messageTruncated));
		Image = NotBlank(image, nameof(image));
		ImageOmitted = NotBlank(imageOmitted, nameof(imageOmitted));
		ImageOverBudget = NotBlank(imageOverBudget, nameof(imageOverBudget));
		// The three module text objects are only null-checked here; their contents are not
		// inspected.
		AttachedImages = attachedImages;
		Memory = memory;
		Search = search;
	}

	/// <summary>The standing instructions (the agent prompt).</summary>
	public string Instructions { get; }

	/// <summary>The instructions asking for a running summary.</summary>
	public string SummaryInstructions { get; }

	/// <summary>The frame wrapped around a running summary.</summary>
	public string SummaryFrame { get; }

	/// <summary>A placeholder for the answers no longer carried.</summary>
	public string EarlierMessages { get; }

	/// <summary>A model-facing reminder that an answer was interrupted.</summary>
	public string AnswerInterrupted { get; }

	/// <summary>A model-facing reminder that an answer was stopped.</summary>
	public string AnswerStopped { get; }

	/// <summary>A model-facing reminder that an answer failed.</summary>
	public string AnswerFailed { get; }

	/// <summary>A model-facing reminder that a tool call was stopped.</summary>
	public string CallStopped { get; }

	/// <summary>A model-facing reminder that the user declined the continuation of a run.</summary>
	public string CallLimitDeclined { get; }

	/// <summary>A model-facing reminder that the user declined a decision of any other kind.</summary>
	public string CallDenied { get; }

	/// <summary>The result of a call for a tool the loop does not offer.</summary>
	public string UnknownTool { get; }

	/// <summary>The result of a call for a tool withdrawn while the call awaited arguments.</summary>
	public string ToolWithdrawn { get; }

	/// <summary>A result for when the product fails to run.</summary>
	public string ProductError { get; }

	/// <summary>A result for a toolset that reports itself invalid.</summary>
	public string ToolsetInvalid { get; }

	/// <summary>The result of a call repeated identically to an earlier one.</summary>
	public string IdenticalCallRefused { get; }

	/// <summary>The note appended to a result of an identical failing repeat.</summary>
	public string IdenticalFailureNote { get; }

	/// <summary>The note a tool appends to an oversized result.</summary>
	public string ResultTruncated { get; }

	/// <summary>The frame of an attached file's text.</summary>
	public string Attachment { get; }

	/// <summary>The note a file's text carries when it exceeds the size cap.</summary>
	public string AttachmentTruncated { get; }

	/// <summary>The note a message carries only in the projection, when it exceeds its own size cap.</summary>
	public string MessageTruncated { get; }

	/// <summary>The lead-in before an attached image.</summary>
	public string Image { get; }

	/// <summary>The stand-in for an image whose bytes are missing.</summary>
	public string ImageOmitted { get; }

	/// <summary>The stand-in for an image past the request's image size.</summary>
	public string ImageOverBudget { get; }

	/// <summary>The shape of a tool's result images.</summary>
	public AttachedImageTexts AttachedImages { get; }

	/// <summary>The memory module's model texts.</summary>
	public MemoryTexts Memory { get; }

	/// <summary>The search module's model texts.</summary>
	public SearchTexts Search { get; }

	/// <summary>The text, once it is confirmed non-blank.</summary>
	/// <param name="text">The string to confirm.</param>
	/// <param name="parameterName">The parameter name, for an exception.</param>
	internal static string NotBlank(string text, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(text))] string parameterName = null)
	{
		// The null checks come first so that a null argument raises ArgumentNullException rather
		// than the blank-text ArgumentException below.
		Guard.ThrowIf.Argument.IsNull(text);
		Guard.ThrowIf.Argument.IsNull(parameterName);

		// Returning the text itself lets callers validate and assign in one expression.
		return string.IsNullOrWhiteSpace(text) ? throw new ArgumentException("The text must not be blank.", parameterName) : text;
	}
}
