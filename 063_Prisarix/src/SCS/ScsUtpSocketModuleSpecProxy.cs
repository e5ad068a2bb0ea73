using Prisarix.ObjectLib.SCS.Db.Localization;

namespace Prisarix.SCS
{
    /// <summary>
    /// Lists sockets whose database type is Module.
    /// </summary>
    [SpecTable(Text = ObjectLibScsLocalizationDictionary.ScsUtpSocketModule, Category = ObjectLibScsLocalizationDictionary.ScsUtpSocketModuleCategory)]
    internal sealed class ScsUtpSocketModuleSpecProxy : ScsUtpSocketSpecProxy
    {
        public ScsUtpSocketModuleSpecProxy(ScsUtpSocket socket)
            : base(socket)
        {
        }
    }
}
