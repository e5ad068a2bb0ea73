using System;
using Prisarix.AgentChat.Models;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers
{
    /// <summary>
    /// The fixed limits of the answer loop: tool rounds per answer, the identical-call safety net, result truncation, the signing-in wait,
    /// the busy-retry wait, the empty-reply retries, the markdown nesting cap and the request retries.
    /// </summary>
    internal sealed record AnswerLimits
    {
        // .Net's longest timer in whole seconds, so a stream idle limit still running cannot fail when it is set up.
        private const int LongestTimerSeconds = int.MaxValue / 1000;

        /// <param name="identicalCallLimit">A model that keeps sending one tool call with the same arguments is stopped after this many identical calls.</param>
        /// <param name="identicalFailuresBeforeNote">Calls of one tool that fail, in any arguments, end one answer with a note after this many in a row. At least 2.</param>
        /// <param name="callsPerAnswer">Tool calls a model makes for a question before the product is asked to stop.</param>
        /// <param name="resultTruncationLength">Tool results longer than this are cut short before they enter the conversation.</param>
        /// <param name="busyRetryDelayMilliseconds">How long the model is left alone when the product replies that it is busy. More than zero.</param>
        /// <param name="emptyReplyRetries">How many times a model that stops replying without a tool call is asked again. Zero turns the retries off.</param>
        /// <param name="signInPauseMilliseconds">A tool result whose text starts with the sign-in marker holds the answer for this long before the model is asked again, so a product can log in.</param>
        /// <param name="signInRetries">How many times a question is tried again while a product needs logging in. Zero turns the retries off.</param>
        /// <param name="markdownNestingDepth">A markdown reply that nests tables, lists or quotes deeper than this is flattened to bold text before the window shows it.</param>
        /// <param name="streamIdleSeconds">A model request that is waiting this many seconds for the next piece from the model is given up on. At least one second.</param>
        /// <param name="requestRetry">Tries again the requests that failed in a way worth another try.</param>
        /// <exception cref="ArgumentOutOfRangeException">A number is outside its range, such as <paramref name="identicalCallLimit"/> less than 2.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="requestRetry"/> is null.</exception>
        public AnswerLimits(
            int identicalCallLimit,
            int identicalFailuresBeforeNote,
            int callsPerAnswer,
            int resultTruncationLength,
            int busyRetryDelayMilliseconds,
            int emptyReplyRetries,
            int signInPauseMilliseconds,
            int signInRetries,
            int markdownNestingDepth,
            int streamIdleSeconds,
            RequestRetryOptions requestRetry)
        {
            // Two is the floor, since one call on its own can never repeat an earlier one.
            ThrowIf.Argument.OutOfRange(identicalCallLimit, 2, int.MaxValue);
            ThrowIf.Argument.OutOfRange(identicalFailuresBeforeNote, 2, int.MaxValue);
            ThrowIf.Argument.NegativeOrZero(callsPerAnswer);
            ThrowIf.Argument.NegativeOrZero(resultTruncationLength);
            ThrowIf.Argument.NegativeOrZero(busyRetryDelayMilliseconds);
            // Zero is allowed here, unlike the waits and lengths checked above, because it turns
            // the retries off.
            ThrowIf.Argument.OutOfRange(emptyReplyRetries, 0, int.MaxValue);
            ThrowIf.Argument.NegativeOrZero(signInPauseMilliseconds);
            ThrowIf.Argument.OutOfRange(signInRetries, 0, int.MaxValue);
            ThrowIf.Argument.NegativeOrZero(markdownNestingDepth);
            // The upper bound is the longest timer in whole seconds, so any accepted value can
            // later be turned into a timer without overflowing.
            ThrowIf.Argument.OutOfRange(streamIdleSeconds, 1, LongestTimerSeconds);
            // The record keeps the retry options as given; it checks only that they are present.
            ThrowIf.Argument.IsNull(requestRetry);
            this.IdenticalCallLimit = identicalCallLimit;
            this.IdenticalFailuresBeforeNote = identicalFailuresBeforeNote;
            this.CallsPerAnswer = callsPerAnswer;
            this.ResultTruncationLength = resultTruncationLength;
            this.BusyRetryDelayMilliseconds = busyRetryDelayMilliseconds;
            this.EmptyReplyRetries = emptyReplyRetries;
            this.SignInPauseMilliseconds = signInPauseMilliseconds;
            this.SignInRetries = signInRetries;
            this.MarkdownNestingDepth = markdownNestingDepth;
            this.StreamIdleSeconds = streamIdleSeconds;
            this.RequestRetry = requestRetry;
        }

        public int IdenticalCallLimit { get; }

        public int IdenticalFailuresBeforeNote { get; }

        public int CallsPerAnswer { get; }

        public int ResultTruncationLength { get; }

        public int BusyRetryDelayMilliseconds { get; }

        public int EmptyReplyRetries { get; }

        public int SignInPauseMilliseconds { get; }

        public int SignInRetries { get; }

        public int MarkdownNestingDepth { get; }

        /// <summary>
        /// Always between one second and the longest whole-second timer, as the constructor checks.
        /// </summary>
        public int StreamIdleSeconds { get; }

        public RequestRetryOptions RequestRetry { get; }

        /// <summary>The busy wait as a time to wait.</summary>
        internal TimeSpan BusyRetryDelay => TimeSpan.FromMilliseconds(this.BusyRetryDelayMilliseconds);

        /// <summary>The stream idle limit as a time.</summary>
        internal TimeSpan StreamIdleTimeout => TimeSpan.FromSeconds(this.StreamIdleSeconds);

        /// <summary>The signing-in pause as a time to wait.</summary>
        internal TimeSpan SignInPause => TimeSpan.FromMilliseconds(this.SignInPauseMilliseconds);
    }
}
