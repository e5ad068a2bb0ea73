/*
 * Shows the new-project dialog modally. If anything in it throws, the error message is displayed
 * and any workspace opened during the attempt is closed.
 */
using System;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.Core.Solution.Commands
{
    internal sealed class NewProjectCommand : ICommand
    {
        public bool Supported => true;

        public bool IsVisible => true;

        public bool Enabled => true;

        public void Do()
        {
            // Remembers whether a workspace was already open, so the cleanup below closes only one
            // that this attempt opened and leaves an earlier workspace alone.
            bool wasOpened = ((IPersistent)Studio.Instance.Workspace).IsOpened;
            try
            {
                using (NewProjectForm newProjectForm = new NewProjectForm())
                {
                    Studio.Instance.MainForm.ShowDialog(newProjectForm);
                }
            }
            catch (Exception ex)
            {
                CwPlatform.ResolveNotNull<IMessageBox>().Show(ex.Message);
                if (!wasOpened && ((IPersistent)Studio.Instance.Workspace).IsOpened)
                {
                    // Drops the half-created workspace without saving it.
                    Studio.Instance.Workspace.CloseNoSave();
                }
            }
        }

        /// <summary>
        /// Target is not supported, so any access throws.
        /// </summary>
        public object Target { set => throw new Exception("The method or operation is not implemented."); get => throw new Exception("The method or operation is not implemented."); }
    }
}
