using System;

namespace Prisarix.ObjectLib.Spatial.Cad.Sessions
{
    /// <summary>
    /// Tells when the CAD program becomes idle (no command running) and when the drawing changes
    /// while it waits at a prompt.
    /// </summary>
    public interface ICadQuiescence
    {
        /// <summary>
        /// The program has become idle.
        /// </summary>
        event Action Entered;

        /// <summary>
        /// The drawing changed while a prompt was waiting for input.
        /// </summary>
        event Action ChangedAtPrompt;
    }
}
