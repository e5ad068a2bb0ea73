/*
 * Adds no members: the base proxy supplies the rows, and only the SpecTable attribute, which
 * reuses one key for text and category, picks the table.
 */
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.SCS
{
    /// <summary>
    /// Lists sockets whose database type is Preassembled.
    /// </summary>
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsUtpSocketPreassembled, Category = ObjectLibScsLocalizationDictionary.ScsUtpSocketPreassembled)]
    internal sealed class ScsUtpSocketPreassembledSpecProxy : ScsUtpSocketSpecProxy
    {
        /// <summary>
        /// Passes the socket to the base proxy.
        /// </summary>
        public ScsUtpSocketPreassembledSpecProxy(ScsUtpSocket socket)
            : base(socket)
        {
        }
    }
}
