/*
 * Keeps the recent-projects menu and opens a project picked from it. Paths live in a named history
 * store. AddToHistory records a path and rebuilds the menu; UpdateControls clears the recent bar
 * and recreates one numbered item per distinct stored path, and every item shares one command
 * instance. When an item is assigned as the Control, its text is parsed back into _path. Do then
 * opens that project or, if the file is gone, drops it from the history and rebuilds the menu.
 */
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Core.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Studio.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Prisarix.Studio.Core.Solution.Commands
{
    public sealed class RecentProjectCommand : IControlCommand
    {
        private string _path;

        private static string HistoryName => "RecentProjects";

        /// <summary>
        /// Read on each use, so a changed setting applies at the next rebuild.
        /// </summary>
        private static int HistorySize => Studio.Instance.Config.RecentProjectCount;

        public ICommandControl Control
        {
            set
            {
                if (value is null)
                {
                    return;
                }
                string text = ((IControl)value).Text;
                // Item text has the form &N path, and everything after the first space is taken:
                // &2 D:\my docs\a gives D:\my docs\a, so later spaces in the path are kept.
                this._path = text[(text.IndexOf(" ") + 1)..];
            }
        }

        public object Target { set { } get => null; }

        public bool Supported => true;

        public bool IsVisible => true;

        public bool Enabled => true;

        public void Do()
        {
            if (!File.Exists(this._path))
            {
                History.Remove(HistoryName, this._path);
                RecentProjectCommand.UpdateControls(this);
                return;
            }
            ((IPersistent)Studio.Instance.Workspace).Open(this._path);
        }

        internal static void Update()
        {
            ICommandBar bar = RecentProjectCommand.GetRecentlyBar();
            if (bar?.Command is not null)
            {
                RecentProjectCommand.UpdateControls(bar.Command);
            }
        }

        internal static string GetLastProject()
        {
            string[] paths = History.Load(RecentProjectCommand.HistoryName);
            // Returns the first stored entry, or null when the history is empty.
            if (paths.Length == 0)
            {
                return null;
            }
            return paths[0];
        }

        internal static void AddToHistory(string path)
        {
            History.Add(RecentProjectCommand.HistoryName, path, RecentProjectCommand.HistorySize);
            RecentProjectCommand.Update();
        }

        private static void UpdateControls(ICommand rpc)
        {
            ICommandBar bar = RecentProjectCommand.GetRecentlyBar();
            if (bar?.Controls is null)
            {
                return;
            }
            // Existing items are removed first, so the bar shows only the current history.
            while (bar.Controls.Count > 0)
            {
                bar.RemoveControl(bar.Controls[0]);
            }
            List<string> paths = new List<string>();
            foreach (string path in History.Load(RecentProjectCommand.HistoryName))
            {
                // Duplicates are detected on trimmed, lower-cased paths, so entries differing only
                // in case or surrounding spaces appear once and the first one is kept.
                if (string.IsNullOrEmpty(path) || paths.Contains(path.ToLower().Trim()))
                {
                    continue;
                }
                int itemInd = bar.Controls.Count + 1;
                // Stops at the configured size, so a smaller setting hides the extra entries
                // without removing them here.
                if (itemInd > RecentProjectCommand.HistorySize)
                {
                    break;
                }
                ICommandControl ctrl = bar.CreateControl(itemInd.ToString(), rpc);
                ((IControl)ctrl).Text = $"&{itemInd} {path}";
                ctrl.Index = itemInd;
                paths.Add(path.ToLower().Trim());
            }
            // The parent menu item is disabled when no entries were created.
            if ((((ICommandControl)bar).Control is ToolStripMenuItem toolStripMenuItem))
            {
                toolStripMenuItem.Enabled = bar.Controls is not null && bar.Controls.Count > 0;
            }
        }

        private static ICommandBar GetRecentlyBar()
        {
            return Studio.Instance.Bars[StudioCoreLocalizationDictionary.RecentlyBarCaption.GetLocalizedString()];
        }

        /// <summary>
        /// Builds the menu on creation and rebuilds it whenever the configured count changes.
        /// </summary>
        public RecentProjectCommand()
        {
            RecentProjectCommand.UpdateControls(this);
            Studio.Instance.Config.RecentProjectCountChanged += ConfigRecentProjectCountChanged;
        }

        private void ConfigRecentProjectCountChanged(object sender, EventArgs e)
        {
            RecentProjectCommand.UpdateControls(this);
        }
    }
}
