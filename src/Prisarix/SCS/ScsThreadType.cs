using System;

namespace Prisarix.SCS
{
    /// <summary>
    /// Kinds of cable threads between workplaces (WP), cabinets (SHELL) and crosses, as flags: bit n
    /// is 2^n, the schema report walks the seven bits in this order and draws one thread a bit, and a
    /// side that carries several kinds holds their union. None (also named Nothing) carries none.
    /// </summary>
    [Flags]
    public enum ScsThreadType
    {
        None = 0,
        Nothing = None,
        WP_SHELL_CUPRUM = 1,
        WP_SHELL_OPTIC = 2,
        WP_SHELL_CROSS = 4,
        SHELL_SHELL_CUPRUM = 8,
        SHELL_SHELL_OPTIC = 16,
        SHELL_CROSS = 32,
        CROSS_CROSS = 64
    }
}
