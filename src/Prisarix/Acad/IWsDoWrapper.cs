using Prisarix.Cad.DataContainers;
using System;

namespace Prisarix.Acad;

/// <summary>
/// Wrapper over one data object; pair Open with Close and dispose it after use.
/// </summary>
public interface IWsDoWrapper : IDisposable
{
    GlobalId GlbId { get; }
    /// <summary>
    /// Binds the wrapper to an existing object, by global id or by name and deposit.
    /// </summary>
    ErrCode WorkWith(GlobalId id);
    ErrCode WorkWith(string doName, string depName);

    ErrCode Delete(GlobalId id);

    ErrCode Open();

    ObjectId Id { get; }
    IDsData DsData { get; }
    /// <summary>
    /// Creates a data object of the type; without a name and a deposit the object is unnamed.
    /// </summary>
    ErrCode Create(string typeName, string doName = "", string depName = "");
    ErrCode Delete();
    ErrCode Delete(ObjectId id);
    ErrCode Open(ObjectId id);
    ErrCode Close();
    void Free();
}
