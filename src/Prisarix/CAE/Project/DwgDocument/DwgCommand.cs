/*
 * Base for commands that act on the Plan behind the active document. A command is supported when
 * that document's object is a Plan. It is enabled only when the current paper reported by the CAD
 * database setter equals that plan's DWG path.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio.Core;
using System;

namespace Prisarix.CAE.Project.DwgDocument;

public abstract class DwgCommand : ICommand
{
    private readonly ICaeApplication _caeApplication;
    private readonly IAcadDBSetter _acadDBSetter;

    protected DwgCommand(ICaeApplication caeApplication, IAcadDBSetter acadDBSetter)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(acadDBSetter);
        _caeApplication = caeApplication;
        _acadDBSetter = acadDBSetter;
    }

    public abstract void Do();

    public virtual bool Supported
    {
        get
        {
            // Any exception while reaching the active document makes the command unsupported
            // instead of propagating.
            try
            {
                return _caeApplication.Studio.ActiveDocument?.Object is Plan;
            }
            catch
            {
                return false;
            }
        }
    }

    public bool IsVisible => true;

    public virtual bool Enabled
    {
        get
        {
            if (!Supported)
            {
                return false;
            }

            var plan = DwgDoc;
            if (plan is null)
            {
                return false;
            }

            _acadDBSetter.GetCurrentPaperName(out var paperName);
            // Uses exact string equality, so any difference in case or path form disables the
            // command.
            return paperName == plan.DwgPath;
        }
    }

    public virtual object Target
    {
        get => _caeApplication.Studio.ActiveDocument.Object;
        // Assignments are ignored; Target always returns the active document's object.
        set
        {
        }
    }

    protected Plan? DwgDoc => Target as Plan;
}
