/*
 * The specification proxy used when a socket is neither a module nor preassembled, including when
 * it has no database object. It differs from the base proxy only in its spec table attribute.
 */
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.CAE.Model.BoM.Spec;

namespace Prisarix.SCS
{
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsUtpSocketAccessory, Category = ObjectLibScsLocalizationDictionary.ScsUtpSocketAccessory)]
    internal sealed class ScsUtpSocketAccessorySpecProxy : ScsUtpSocketSpecProxy
    {
        public ScsUtpSocketAccessorySpecProxy(ScsUtpSocket socket)
            : base(socket)
        {
        }
    }
}
