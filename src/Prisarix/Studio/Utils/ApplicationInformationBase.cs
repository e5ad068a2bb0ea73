/*
 * A base class for application information. Derived classes supply the type, name, version,
 * enabler file name, data path and platform. The branch version is fixed, and the short version is
 * derived from ProductVersion.
 */
using System;

namespace Prisarix.Studio.Utils
{
    public abstract class ApplicationInformationBase : IApplicationInformation
    {
        /// <summary>
        /// Every derived class reports branch 35.
        /// </summary>
        public int BranchVersion
        {
            get
            {
                return 35;
            }
        }

        /// <summary>
        /// Keeps the text up to one character after the first dot. For example, "12.3.4567" has its
        /// dot at index 2 and length 9 &gt; 4, so Remove(4) gives "12.3". A version with no dot, or
        /// exactly one character after the dot such as "12.3", gives an empty string.
        /// </summary>
        public string ShortVersion
        {
            get
            {
                int indexOf = ProductVersion.IndexOf('.');
                if (indexOf != -1 && ProductVersion.Length > indexOf + 2)
                {
                    return ProductVersion.Remove(indexOf + 2);
                }

                return string.Empty;
            }
        }

        public abstract ApplicationTypeEnum ApplicationType { get; }

        public abstract string ApplicationName { get; set; }

        public abstract string ProductVersion { get; set; }

        public abstract string EnablerFileName { get; set; }

        public abstract string ProgramDataPath { get; }

        public abstract string CadPlatform { get; }
    }
}
