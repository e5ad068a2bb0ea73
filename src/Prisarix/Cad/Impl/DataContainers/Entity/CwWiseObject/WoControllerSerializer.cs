/*
 * Reads and writes a controller as three consecutive sections in a fixed order: the object data,
 * then the structured data, then the connections. Reading stops at the first section that does not
 * return OK. Writing ignores each section's result and reports only the filer's final status.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.DataContainers.DataSerializer;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct;
using Prisarix.Cad.Impl.DataContainers.Entity;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    [Component]
    public sealed class WoControllerSerializer : DataSerializer<WoController>
    {
        public WoControllerSerializer(
            IWoConnectionContainerSerializer connSerializer,
            IWoDataContainerSerializer woDataSerializer,
            IDsDataSerializer dsDataSerializer)
        {
            Guard.ThrowIf.Argument.IsNull(connSerializer, nameof(connSerializer));
            Guard.ThrowIf.Argument.IsNull(dsDataSerializer, nameof(dsDataSerializer));
            Guard.ThrowIf.Argument.IsNull(woDataSerializer, nameof(woDataSerializer));

            ConnSerializer = connSerializer;
            WoDataSerializer = woDataSerializer;
            DsDataSerializer = dsDataSerializer;
        }


        private IWoConnectionContainerSerializer ConnSerializer { get; }

        private IWoDataContainerSerializer WoDataSerializer { get; }

        private IDsDataSerializer DsDataSerializer { get; }

        public override ErrCode DataIn(IDataObjectFiler filer, WoController data, int versionId)
        {
            var status = WoDataSerializer.DataIn(filer, data.WoData, versionId);
            if (status != ErrCode.OK) return status;

            // The structured-data version comes from the container version just read: below 7
            // gives 0, 7 gives 1, and 8 or above gives 2. For example, ContVersion 7 is below 8,
            // which sets 1, and is not below 7, so it stays 1.
            var dsVersionId = 2;
            if (data.WoData.ContVersion < 8)
                dsVersionId = 1;
            if (data.WoData.ContVersion < 7)
                dsVersionId = 0;
            // The object data must be read first, because its ContVersion decides both this
            // version and the version passed to the connection reader.
            status = DsDataSerializer.DataIn(filer, data.DsData, dsVersionId);
            if (status != ErrCode.OK) return status;

            status = ConnSerializer.DataIn(filer, data.ConnectionController.DataContainer, data.WoData.ContVersion);
            if (status != ErrCode.OK) return status;

            return filer.FilerStatus();
        }

        public override ErrCode DataOut(IDataObjectFiler filer, WoController data)
        {
            WoDataSerializer.DataOut(filer, data.WoData);
            // The write order must match the read order above, since each section is read back
            // from the stream in sequence.
            DsDataSerializer.DataOut(filer, data.DsData);
            ConnSerializer.DataOut(filer, data.ConnectionController.DataContainer);
            return filer.FilerStatus();
        }

    }
}
