using System;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Store;

/// <summary>
/// The undo journal's reinsertion seam: puts a row back with its original id.
/// </summary>
public interface IRestorableAsuProjectStore : IAsuProjectStore
{
    /// <summary>
    /// Each Restore puts a row back under the given id instead of a new one, so references kept by
    /// id point at it again.
    /// </summary>
    DbAsuSystemElement RestoreElement(int id, Action<DbAsuSystemElement> fill);
    DbAsuCabinet RestoreCabinet(int id, Action<DbAsuCabinet> fill);
    DbAsuNodeInstance RestoreNode(int id, Action<DbAsuNodeInstance> fill);
    DbAsuCabinetDevice RestoreDevice(int id, Action<DbAsuCabinetDevice> fill);
    DbAsuSignalLink RestoreSignalLink(int id, Action<DbAsuSignalLink> fill);
    DbAsuSignalText RestoreSignalText(int id, Action<DbAsuSignalText> fill);
    DbAsuCabinetPlacement RestorePlacement(int id, Action<DbAsuCabinetPlacement> fill);
}
