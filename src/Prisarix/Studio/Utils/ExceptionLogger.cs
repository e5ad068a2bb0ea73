/*
 * Handles exceptions for the studio in one place. Log(Exception, string) builds an ErrorInfo
 * report, writes a short text file to the temp folder and raises ExceptionOccured. It then does
 * one of three things: sends the report silently to the bug service, shows an access-denied box,
 * or opens the logger form. Init routes AppDomain unhandled exceptions into the same path.
 * Log(ErrorInfo, bool) submits a report through IBugsService and reports the result in a message
 * box unless silent. Platform services are resolved on each call, except the logger form, which is
 * cached after the first lookup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Text;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Platform.BugsAndFeedback;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;
using Prisarix.Utils.BugsService;
using Cursors = Prisarix.Utils.Cursors;
using PlatformLocalizationDictionary = Prisarix.PlatformLocalizationDictionary;
namespace Prisarix.Studio.Utils
{
    public static class ExceptionLogger
    {
        static ExceptionLogger()
        {
            DisableEsc = false;
        }
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        public static void Init()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        }
        public static event EventHandler<ErrorInfoArgs> ExceptionOccured;
        /// <summary>
        /// Goes through Log(Exception), so a failure while logging an unhandled exception ends in
        /// message boxes instead of escaping.
        /// </summary>
        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log((Exception)e.ExceptionObject);
        }
        /// <summary>
        /// Builds the report. Summary is "Type:Assembly.Class.Method", so a NullReferenceException
        /// thrown in method Run of class N.C in assembly A gives
        /// "NullReferenceException:A.N.C.Run", and any part that TargetSite cannot supply becomes
        /// empty. Description holds the caller's text, the full exception, each inner exception,
        /// any loader exceptions and then the stack at the logging call.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private static ErrorInfo GetInfo([JetBrains.Annotations.NotNull] Exception exception, [CanBeNull] string description)
        {
            Assembly sourceAssembly = null;
            if (exception.TargetSite?.DeclaringType != null)
            {
                sourceAssembly = exception.TargetSite.DeclaringType.Assembly;
            }
            string exceptionType = exception.GetType().Name;
            string exceptionSourceAssembly = sourceAssembly != null ? sourceAssembly.GetName().Name : string.Empty;
            string exceptionSourceClass = exception.TargetSite?.DeclaringType != null ? exception.TargetSite.DeclaringType.FullName : string.Empty;
            string exceptionSourceMethod = exception.TargetSite?.Name ?? string.Empty;
            var error = CreateErrorInfo(String.Format("{0}:{1}.{2}.{3}", exceptionType, exceptionSourceAssembly,
                exceptionSourceClass, exceptionSourceMethod));
            var text = new StringBuilder();
            if (!string.IsNullOrEmpty(description))
            {
                text.AppendLine(description);
            }
            text.AppendLine(String.Format("Exception: {0}", exception));
            Exception currentException = exception;
            while (currentException.InnerException != null)
            {
                text.AppendLine(@"===============================Inner Exception====================================");
                text.AppendLine(currentException.InnerException.ToString());
                currentException = currentException.InnerException;
            }
            // Only the top-level exception is checked for loader exceptions, not the inner ones.
            var typeLoadException = exception as ReflectionTypeLoadException;
            if (typeLoadException?.LoaderExceptions != null)
            {
                text.AppendLine(@"===============================LoaderExceptions====================================");
                foreach (Exception t in typeLoadException.LoaderExceptions)
                {
                    text.AppendLine(@"===============================Exception====================================");
                    text.AppendLine(t.ToString());
                }
            }
            text.AppendLine(@"===================================Stack trace================================");
            // This is the stack of the logging call itself. The stack where the exception was
            // thrown is already included in exception.ToString() above.
            text.AppendLine(Environment.StackTrace);
            // Appends to the empty Description left by CreateErrorInfo.
            error.Description += text.ToString();
            return error;
        }
        /// <summary>
        /// For OutOfMemoryException, diagnostics stack info is passed as the description. Anything
        /// thrown while logging is caught here, including the rethrow in test mode, and shown in
        /// two boxes: one with the original exception and one with the logging exception.
        /// </summary>
        public static void Log(Exception exception)
        {
            try
            {
                Log(exception, exception is OutOfMemoryException ? DiagnosticsService.GetStackInfo() : String.Empty);
            }
            catch (Exception loggingException)
            {
                WinMessageBox.Show($"Catch another exception, while logging. Original exception: {exception}.",
                    "Error");
                WinMessageBox.Show($"Inner exception: {loggingException}", "Error");
            }
        }

        public static bool IsInTest { get; set; }
        /// <summary>
        /// Skips the temp file, the event and the form, and submits the report directly.
        /// </summary>
        public static void Log(Exception e, string desc, bool silent)
        {
            Log(GetInfo(e, desc), silent);
        }
        /// <summary>
        /// The wait cursor stays up for the whole submission and is restored when the using block
        /// disposes it. The info service is resolved outside the try, so a failure there is not
        /// turned into a message. CreateSettingFile runs in finally whether the submission
        /// succeeds, fails or throws.
        /// </summary>
        public static void Log(ErrorInfo info, bool silent = false)
        {
            using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.Wait))
            {
                var jiraInfoService = CwPlatform.ResolveNotNull<IUserJiraInfoService>();
                try
                {
                    var bsvc = CwPlatform.ResolveNotNull<IBugsService>();
                    if (silent)
                    {
                        // Appends to the passed ErrorInfo itself, so submitting the same instance
                        // twice silently adds the marker twice.
                        info.Comment += "\r\nSilent mode";
                    }
                    // The release is appended to the summary. For example, summary "X:A.C.M" with
                    // release R is sent as "X:A.C.M.R".
                    if (bsvc.AddBug(info.Summary + "." + jiraInfoService.Release, info.Description, info.Environment,
                        info.Comment))
                    {
                        MboxShow(PlatformLocalizationDictionary.
                        ThankYouForHelp,
                        PlatformLocalizationDictionary.
                        MessageWasSent, MessageBoxButton.OK, MessageBoxImage.Asterisk, silent);
                    }
                    else
                    {
                        MboxShow(PlatformLocalizationDictionary.
                        FailedToSendMessage,
                        PlatformLocalizationDictionary.
                        Error, MessageBoxButton.OK, MessageBoxImage.Error, silent);
                    }
                }
                catch
                {
                    MboxShow(PlatformLocalizationDictionary.
                    FailedToSendMessage,
                    PlatformLocalizationDictionary.
                    Error, MessageBoxButton.OK, MessageBoxImage.Error, silent);
                }
                finally
                {
                    jiraInfoService.CreateSettingFile();
                }
            }
        }
        /// <summary>
        /// The silent flag suppresses only the message box. The submission and its result handling
        /// still happen.
        /// </summary>
        private static void MboxShow(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon,
            bool silent)
        {
            if (!silent)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().
                Show(text, caption, buttons, icon);
            }
        }
        /// <summary>
        /// The report is built, the file written and the event raised before any UI is shown, so
        /// handlers see every exception logged outside test mode. After that, a silent platform
        /// submits without UI, UnauthorizedAccessException shows only a message and is not
        /// submitted, and every other exception opens the logger form.
        /// </summary>
        public static void Log(Exception exception, string description)
        {
            if (IsInTest)
            {
                throw exception;
            }
            var errorInfo = GetInfo(exception, description);
            WriteToFile(exception);
            ExceptionOccured?.Invoke(null, new ErrorInfoArgs(errorInfo));
            if (CwPlatform.Silent)
            {
                Log(errorInfo, true);
                return;
            }
            if (exception is UnauthorizedAccessException)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().
                Show(exception.Message, PlatformLocalizationDictionary.
                ОтказаноВДоступе.GetLocalizedString<PlatformLocalizationDictionary>(), MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }
            ExceptionLoggerForm.Show(errorInfo);
        }
        private static void WriteToFile([JetBrains.Annotations.NotNull] Exception exception)
        {
            var toWrite = new[]
            {
                exception.Message,
                Environment.NewLine,
                exception.StackTrace
            };
            // The file name carries the local time down to seconds in 12-hour form. WriteAllLines
            // replaces an existing file that has the same name.
            File.WriteAllLines(OS.PathCombiner.Combine(OS.PathCombiner.GetTempPath(), $"PrisarixError({DateTime.Now:yyyy.MM.dd.hh.mm.ss}).txt"),
                toWrite);
        }
        private static IExceptionLoggerForm _exceptionLoggerForm;
        /// <summary>
        /// Resolved lazily on first use and then reused for the lifetime of the process.
        /// </summary>
        private static IExceptionLoggerForm ExceptionLoggerForm => _exceptionLoggerForm ?? (_exceptionLoggerForm = CwPlatform.ResolveNotNull<IExceptionLoggerForm>());
        public static bool DisableEsc { get; set; }
        /// <summary>
        /// Only Environment and Summary are set here. Description and Comment remain empty from the
        /// ErrorInfo constructor.
        /// </summary>
        public static ErrorInfo CreateErrorInfo([JetBrains.Annotations.NotNull] string summary)
        {
            return new ErrorInfo
            {
                Environment = CwPlatform.ResolveNotNull<IUserJiraInfoService>().GetEnv(),
                Summary = summary
            };
        }
    }
}
