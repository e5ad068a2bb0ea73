/*
 * Builds the socket pole label from a phase count and optional neutral and earth; for example, (3,
 * true, true) gives "3P+N+PE" and (1, false, true) gives "1P+PE".
 */
using System.Text;

namespace Prisarix.CAE.Db.Evos.Converters
{
    public static class EvosSocketPolesPropertyStringRepresentation
    {
        private const string ProtectiveEarthing = "PE";
        private const char Neutral = 'N';
        private const char Phase = 'P';
        private const char Divider = '+';

        public static string Represent(int phaseCount, bool hasNeutral, bool hasEarth)
        {
            // Zero or negative phase counts give an empty string even when neutral or earth is
            // requested, because the suffixes are never reached.
            if (phaseCount <= 0)
            {
                return string.Empty;
            }

            var representation = new StringBuilder();
            representation.Append(phaseCount).Append(Phase);
            if (hasNeutral)
            {
                representation.Append(Divider).Append(Neutral);
            }

            if (hasEarth)
            {
                representation.Append(Divider).Append(ProtectiveEarthing);
            }

            return representation.ToString();
        }
    }
}
