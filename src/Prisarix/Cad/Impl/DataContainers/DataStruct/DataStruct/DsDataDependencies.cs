/*
 * Bundles the four services a DsData needs, which are the schema resolver, the value factory, the
 * deep-clone factory and the far-link service, and rejects a null for any of them.
 */
using JetBrains.Annotations;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DsFactory;
using Prisarix.Cad.Impl.DataContainers.DataStruct.FarLinks;
using Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames;
using Prisarix.Utils;
using Prisarix.Common.Guard;


namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct
{
    /// <summary>
    /// One shared instance can be passed to every DsData and collection, so nested records use the
    /// same services as their parent.
    /// </summary>
    [Component]
    public sealed class DsDataDependencies : IDsDataDependencies
    {
        public DsDataDependencies(
            [NotNull] IDsFieldsResolver dsResolver,
            [NotNull] IDsFieldsFactory dsFieldsFactory,
            [NotNull] IDsFactory dsFactory,
            [NotNull] IDsFarLinkService dsFarLinkService)
        {
            ThrowIf.Argument.IsNull(dsFarLinkService, nameof(dsFarLinkService));
            ThrowIf.Argument.IsNull(dsResolver, nameof(dsResolver));
            ThrowIf.Argument.IsNull(dsFieldsFactory, nameof(dsFieldsFactory));
            ThrowIf.Argument.IsNull(dsFactory, nameof(dsFactory));
            DsFactory = dsFactory;
            DsResolver = dsResolver;
            DsFieldsFactory = dsFieldsFactory;
            DsFarLinkService = dsFarLinkService;
        }

        public IDsFactory DsFactory { get; }
        public IDsFieldsResolver DsResolver { get; }
        public IDsFieldsFactory DsFieldsFactory { get; }
        public IDsFarLinkService DsFarLinkService { get; }
    }
}
