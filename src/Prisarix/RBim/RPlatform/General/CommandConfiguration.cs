using System;
// ReSharper disable UnusedMember.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace Prisarix.RBim.RPlatform.General {
    /// <summary>
    /// Config of command, marked by attribute TransactionAttribute
    /// </summary>
    public sealed class CommandConfiguration {
        /// <summary>
        /// True, if command has icons, otherwise - false
        /// </summary>
        public bool EnabledImages {
            // Defaults to true, so a command shows its icons unless a configuration turns this
            // off.
            get;
            set;
        } = true;

        /// <summary>
        /// True, if command uses help document, otherwise - false
        /// </summary>
        public bool UseHelpDocument {
            // Defaults to true, so the help document is used unless a configuration turns this
            // off.
            get;
            set;
        } = true;

        /// <summary>
        /// The type of command availability checker
        /// </summary>
        public Type AvailabilityCheckerType {
            // Null unless assigned; there is no default checker type.
            get;
            set;
        }
    }
}
