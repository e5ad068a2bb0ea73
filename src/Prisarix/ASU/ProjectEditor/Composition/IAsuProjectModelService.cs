/*
 * Hands out the AsuProjectModel through a method call and offers Close.
 */
using Prisarix.ASU.Core.ProjectModel;

namespace Prisarix.ASU.ProjectEditor.Composition;

public interface IAsuProjectModelService
{
    AsuProjectModel Model();

    void Close();
}
