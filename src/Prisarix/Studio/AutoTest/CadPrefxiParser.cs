/*
 * A parser that returns a short lowercase word for the current CAD platform. Each listed
 * CadPlatform member maps to a fixed word.
 */
using Prisarix.Utils;

namespace Prisarix.Studio.AutoTest
{
    public sealed class CadPrefxiParser : IParser
    {
        public string Parse()
        {
            return Parse(CwPlatform.CadPlatform);
        }

        /// <summary>
        /// This overload takes the platform as an argument, so any value can be mapped without
        /// reading the current platform. Unknown gives "unknown". A value outside the listed
        /// members, such as an integer cast to CadPlatform, gives an empty string.
        /// </summary>
        internal string Parse(CadPlatform platform)
        {
            switch (platform)
            {
                case CadPlatform.AutoCad:
                {
                    return "acad";
                }

                case CadPlatform.EvviVel:
                {
                    return "ncad";
                }

                case CadPlatform.Unknown:
                {
                    return "unknown";
                }

                case CadPlatform.BricsCad:
                {
                    return "bricscad";
                }

                default:
                {
                    return string.Empty;
                }
            }
        }
    }
}
