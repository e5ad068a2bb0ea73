/*
 * Adds a read-only IsAutoRotate flag to three other object contracts.
 */
namespace Prisarix.CAE.IFaces;

public interface IAutoRotateOnInstall 
    : Prisarix.Acad.IAcadVerticalTrace
    , Prisarix.CAE.Module.INotRotatableDuringInsert
    , Prisarix.Acad.I3DObjectView
{
    bool IsAutoRotate { get; }
}
