/*
 * Reads and writes the data container's fields in a fixed binary order. Writing always emits the
 * full current layout. Reading uses the version id it is given to skip fields added in later
 * versions, which leaves their defaults in place.
 */
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.DataContainers.DataSerializer;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject
{
    [Component]
    public sealed class WoDataContainerSerializer : DataSerializer<WoDataContainer>, IWoDataContainerSerializer
    {
        public override ErrCode DataIn(IDataObjectFiler filer, WoDataContainer data, int versionId)
        {
            // The version is stored on the container so that later readers, such as the controller
            // serializer, can derive their own versions from it.
            data.ContVersion = versionId;
            data.WoType = (WiseObjectType)filer.ReadInt();
            data.WoClassType = (ClassType)filer.ReadInt();
            data.PourposeType = filer.ReadInt();
            data.UgoId = filer.ReadHardPointerId();
            // Files older than version 16 hold an extra string here, which is read and discarded
            // so that later fields stay aligned.
            if (data.ContVersion < 16)
            {
                filer.ReadStr();
            }
            data.ScaleFactor = filer.ReadDouble();
            data.DepId = filer.ReadInt();

            // Each block below is present only from the version noted. For example, a version 4
            // file reads CompOwnerId, AcadUnit, OrigUgoId and AllowOrient, and leaves IsIncut,
            // IsIndependentMode and Permanent3dMode at their defaults.
            if (data.ContVersion > 1) //ContVersion = 2
            {
                data.CompOwnerId = filer.ReadSoftPointerId();
            }
            if (data.ContVersion > 2) //ContVersion = 3
            {
                data.AcadUnit = filer.ReadDouble();
            }
            if (data.ContVersion > 3)  //ContVersion = 4
            {
                data.OrigUgoId = filer.ReadHardPointerId();
                data.AllowOrient = filer.ReadBool();
            }
            if (data.ContVersion > 4) //ContVersion = 5
            {
                data.IsIncut = filer.ReadBool();
            }
            if (data.ContVersion > 5) //ContVersion = 6
            {
                data.IsIndependentMode = filer.ReadBool();
            }

            // Versions 7 to 16 add nothing read here; Permanent3dMode is present only from version
            // 17.
            if (data.ContVersion > 16) //ContVersion = 17
            {
                data.Permanent3dMode = filer.ReadBool();
            }

            return filer.FilerStatus();
        }
        public override ErrCode DataOut(IDataObjectFiler filer, WoDataContainer data)
        {
            // No string is written after UgoId, which matches the reader only for versions 16 and
            // above.
            filer.WriteInt((int)data.WoType);
            filer.WriteInt((int)data.WoClassType);
            filer.WriteInt(data.PourposeType);
            filer.WriteHardPointerId(data.UgoId);
            filer.WriteDouble(data.ScaleFactor);
            filer.WriteInt(data.DepId);
            filer.WriteSoftPointerId(data.CompOwnerId);

            filer.WriteDouble(data.AcadUnit);

            filer.WriteHardPointerId(data.OrigUgoId);
            filer.WriteBool(data.AllowOrient);

            filer.WriteBool(data.IsIncut);

            filer.WriteBool(data.IsIndependentMode);

            filer.WriteBool(data.Permanent3dMode);

            return filer.FilerStatus();
        }

    }
}
