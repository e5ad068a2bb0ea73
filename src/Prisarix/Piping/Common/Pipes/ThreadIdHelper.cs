/*
 * Hands out unique thread ids built from a system name and maps an id back to its system.
 * Uniqueness holds only within one helper instance, which remembers every id it has returned.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
    public sealed class ThreadIdHelper
    {
        private readonly HashSet<string> _threadIds = new HashSet<string>();

        public string GetThreadId(string systemName)
        {
            // Tries the suffixes 0, 1, 2 and so on, taking the first unused one: a first call with
            // W gives W_0 and the next gives W_1.
            for (int i = 0; i < int.MaxValue; i++)
            {
                var threadId = $"{systemName}_{i}";
                if (_threadIds.Contains(threadId))
                    continue;

                _threadIds.Add(threadId);
                return threadId;
            }

            return systemName;
        }

        public static int GetSystemIdByThreadId(string threadId)
        {
            var systemName = GetSystemName(threadId);
            return CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemIdByName(systemName);
        }

        public static string GetSystemName(string threadId)
        {
            // Strips one trailing underscore-and-digits group: A_1_2 becomes A_1, and a name
            // without such a suffix is returned unchanged.
            return Regex.Replace(threadId, @"_\d+$", string.Empty);
        }
    }
}
