/*
 * Adds no members: the base proxy supplies the rows, and only the SpecTable attribute, with its
 * own category key, picks the table.
 */
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.SCS
{
    /// <summary>
    /// Lists sockets whose database type is Module.
    /// </summary>
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsUtpSocketModule, Category = ObjectLibScsLocalizationDictionary.ScsUtpSocketModuleCategory)]
    internal sealed class ScsUtpSocketModuleSpecProxy : ScsUtpSocketSpecProxy
    {
        /// <summary>
        /// Passes the socket to the base proxy.
        /// </summary>
        public ScsUtpSocketModuleSpecProxy(ScsUtpSocket socket)
            : base(socket)
        {
        }
    }
}
