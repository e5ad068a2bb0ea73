/*
 * Maps a phase enum value to the thread label used for its conductor.
 */
#region Using Directives

using System;
using Prisarix.SCS;

#endregion

namespace Prisarix.Electrica
{
    public static class ThreadTypeConverter
    {
        public static ThreadLabel GetThreadType(this ElPhaseEnum phase)
        {
            switch (phase)
            {
                case ElPhaseEnum.A:
                    return ThreadLabel.A;
                case ElPhaseEnum.B:
                    return ThreadLabel.B;
                case ElPhaseEnum.C:
                    return ThreadLabel.C;
                case ElPhaseEnum.P:
                    return ThreadLabel.P;
                default:
                    throw new ArgumentOutOfRangeException(nameof(phase), phase, null);
                // ABC maps to the A label; this case still matches after default, since case order
                // does not affect matching in C#.
                case ElPhaseEnum.ABC:
                    return ThreadLabel.A;
            }
        }
    }
}
