/*
 * A base for commands that act on the current workspace. Their target is always that workspace,
 * and by default they are enabled only while a workspace exists.
 */
using System;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.UI.Commands;

public abstract class SolutionCommand : Prisarix.Studio.Core.ICommand
{
    public abstract void Do();

    public bool Supported => true;

    public bool IsVisible => true;

    public virtual bool Enabled => Target != null;

    public virtual object Target
    {
        get { return Prisarix.Studio.Core.Studio.Instance.Workspace; }
        set
        {
            // Assigning the current workspace itself is accepted; any other object, compared by
            // reference, throws.
            if(value != Target)
                throw new ArgumentException(@"Cant set SolutionCommand Target");
        }
    }
}
