namespace Prisarix.RBim.SaveFeedbackComment
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Keeps comments as text files in a folder: one for feedback, one per reported exception
    /// (named by a hash of its type, message and stack trace, so the same failure finds its text
    /// again). Reading or writing never throws to the caller; a lost comment is not worth a second
    /// error while reporting the first.
    /// </summary>
    public sealed class SaveFeedbackAndBugCommentService : ISaveFeedbackAndBugCommentService
    {
        private const string FeedbackFileName = "Feedback.txt";

        private readonly string _folder;

        /// <summary>
        /// Keeps comments under the user's roaming application data folder.
        /// </summary>
        public SaveFeedbackAndBugCommentService()
            : this(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Prisarix", "RBim", "Comments"))
        {
        }

        /// <summary>
        /// Keeps comments in the given folder, made when the first comment is kept.
        /// </summary>
        public SaveFeedbackAndBugCommentService(string folder)
        {
            Guard.ThrowIf.Argument.IsNull(folder, nameof(folder));
            _folder = folder;
        }

        public string LoadFeedbackComment() => Read(FeedbackFileName);

        public void SaveFeedbackComment(string comment) => Write(FeedbackFileName, comment);

        public string LoadBugComment(Exception exception)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
            return Read(BugFileName(exception));
        }

        public void SaveBugComment(Exception exception, string comment)
        {
            Guard.ThrowIf.Argument.IsNull(exception, nameof(exception));
            Write(BugFileName(exception), comment);
        }

        private static string BugFileName(Exception exception)
        {
            var key = exception.GetType().FullName + "\n" + exception.Message + "\n" + exception.StackTrace;
            using (var sha1 = SHA1.Create())
            {
                var hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(key));
                var name = new StringBuilder("Bug-");
                foreach (var b in hash)
                {
                    name.Append(b.ToString("x2"));
                }
                return name.Append(".txt").ToString();
            }
        }

        private string Read(string fileName)
        {
            try
            {
                var path = Path.Combine(_folder, fileName);
                return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private void Write(string fileName, string comment)
        {
            try
            {
                var path = Path.Combine(_folder, fileName);
                if (string.IsNullOrEmpty(comment))
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    return;
                }

                Directory.CreateDirectory(_folder);
                File.WriteAllText(path, comment, Encoding.UTF8);
            }
            catch (Exception)
            {
            }
        }
    }
}
