/*
 * Builds the EtModel, opens the shell form and hides or closes the EtModel form, registers
 * EtApplication add-ins, and exposes the net it works on.
 */
using System;
using Prisarix.Acad;
using Prisarix.Et;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

public interface IEtModelService
{
    void CloseEtModelForm();
    void ShowShellForm();
    Hierarchy.EtModel BuildEtModel();
    void HideEtModelForm(Action action);
    void AddEtAppAddIn(IEtApplicationAddIn etAppAddIn);
    IAcadNet Net { get; }
}
