/*
 * Opens Windows Explorer with the active document's file selected.
 */
using Prisarix.Studio.Tree;
using System.Diagnostics;
using System.IO;

namespace Prisarix.Studio.Core.Solution.Commands
{
    internal sealed class ExploreToCommand : ICommand
    {
        public bool Supported
        {
            get
            {
                // Unix has no explorer.exe, so the command is unsupported there and Enabled
                // follows; elsewhere it needs an active document whose file exists.
                if (OS.CurrentOS == OsType.Unix)
                {
                    return false;
                }
                return Studio.Instance.ActiveDocument is not null && File.Exists(((IPersistent)Studio.Instance.ActiveDocument).Path);
            }
        }

        public bool IsVisible => true;

        public bool Enabled => Supported;

        public object Target { set { } get => null; }

        public void Do()
        {
            string path = ((IPersistent)Studio.Instance.ActiveDocument).Path;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // The path is wrapped in quotes after /select, so a path containing spaces reaches
            // Explorer as one argument.
            Process.Start("explorer.exe", "/select,\"" + path + "\"");
        }
    }
}
