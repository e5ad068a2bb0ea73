/*
 * Gives the tests plain implementations of three host interfaces that the table services use. A
 * folder service answers only the user data path, a message box records every text it is asked to
 * show and answers OK, and a table editor refuses to open. Every member no test should reach
 * throws NotSupportedException, so an unexpected call fails the test at once instead of yielding
 * an empty value.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.TableService;
using Prisarix.Platform.Application;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Tests.Host
{
    /// <summary>The CAD program's services that the table services ask, as the tests give them.</summary>
    internal static class HostServices
    {
        // The CAD program's folders: only the user data path is read.
        internal sealed class UserData : IGlobVarsService
        {
            public UserData(string path) => UserDataPath = path;

            public string UserDataPath { get; }
            public string InstallPath => throw new NotSupportedException();
            public string UgoRootPath => throw new NotSupportedException();
            public string MenuPath => throw new NotSupportedException();
            public string Version => throw new NotSupportedException();
            public string VersionDoiXmlPath => throw new NotSupportedException();
            public string EnablersDataPath => throw new NotSupportedException();
            public string TextStylePath => throw new NotSupportedException();
            public ProductLanguage Language => throw new NotSupportedException();
        }

        internal sealed class Messages : IMessageBox
        {
            /// <summary>
            /// The test owns this list and reads it after the call to see which messages were shown
            /// and in what order.
            /// </summary>
            private readonly List<string> _shown;

            public Messages(List<string> shown) => _shown = shown;

            /// <summary>
            /// Every overload goes to Shown, so caption, buttons, icon and default button are
            /// ignored.
            /// </summary>
            public DialogResult Show(object text) => Shown(text);
            public DialogResult Show(object text, object caption) => Shown(text);
            public DialogResult Show(object text, object caption, MessageBoxButton buttons) => Shown(text);
            public DialogResult Show(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon) => Shown(text);
            public DialogResult Show(object text, object caption, MessageBoxButton buttons, MessageBoxImage icon, DialogResult defBtn) => Shown(text);

            private DialogResult Shown(object text)
            {
                // ToString is called on the text itself, so a null text throws here.
                _shown.Add(text.ToString());
                // The answer is OK whatever buttons were asked for.
                return DialogResult.OK;
            }
        }

        // The table editor is a window: no test opens it.
        internal sealed class NoTableEditor : ITableEditorService
        {
            /// <summary>
            /// closeOnSave plays no part, since the call always throws.
            /// </summary>
            public void EditTable(List<ICaeColumnInfoTable> tableList, ITableServiceWizard tableServiceWizard, bool closeOnSave = false) =>
                throw new NotSupportedException();
        }
    }
}
