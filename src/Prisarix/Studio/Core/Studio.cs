/*
 * Process-wide application object: a lazily created singleton that loads plug-ins, tracks the
 * active item and selection, and forwards command, bar and service requests. Instance builds it on
 * first access, runs the OnInstanceCreation hook, then calls Start. Start shows an optional
 * splash, loads plug-ins, calls each extension's OnStartUp and fires the startup-ended event that
 * triggers the configured startup action. Quit closes the workspace through a command and, if that
 * succeeded, runs QuitCommand. Its _Quit calls OnShutDown, closes the main form and then calls
 * OnDisconnect for every extension.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Input;
using Prisarix.Platform.Project;
using Prisarix.Reflection;
using Prisarix.Studio.Core.Core;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Core.UI;
using Prisarix.Studio.Core.UI.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.UI;
using Prisarix.Studio.UI.Bars;
using Prisarix.Studio.UI.Forms;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.Extensions;

namespace Prisarix.Studio.Core
{
    public sealed class Studio : IStudio
    {
        /// <summary>
        /// Holds the backup mode captured by StopBackup, or at Start, which RestoreBackup writes
        /// back. A second StopBackup before a restore captures NotBackup.
        /// </summary>
        ConfigGeneral.MakeBackup _saveBackup;

        public void StopBackup()
        {
            _saveBackup = Config.BackupAction;
            Config.BackupAction = ConfigGeneral.MakeBackup.NotBackup;
        }

        public void RestoreBackup()
        {
            Config.BackupAction = _saveBackup;
        }

        private Prisarix.Studio.Solution.IItemObject _activeItem;

        private object _sel;

        readonly ServiceContainer _services = new ServiceContainer();

        public StudioEvents Events { get; } = new StudioEvents();

        public readonly UndoManager UndoManager = new UndoManager(200);

        private PlugInSystem PlugIns { get; }

        /// <summary>
        /// Resolved from the platform container on every access rather than cached.
        /// </summary>
        public IDirectories Directories => CwPlatform.ResolveNotNull<IDirectories>();

        public IReflector Reflector { get; } = new Reflector();

        public ConfigGeneral Config { get; } = new ConfigGeneral();

        IPlugInSystem IStudio.PlugIns => PlugIns;

        Events.IStudioEvents IStudio.Events => Events;

        public IDocumentTypeCollection DocTypes => WorkspaceExtension.DocTypes;

        public IProjectTypeCollection PrjTypes => WorkspaceExtension.PrjTypes;

        public IWorkspace Workspace => WorkspaceExtension.Workspace;

        IMainForm IStudio.MainForm => UIExtension.MainForm;

        #region ActiveItem

        IDocument IStudio.ActiveDocument => ActiveItem as IDocument;

        IProject IStudio.ActiveProject => ActiveItem as IProject;

        Platform.FormExtension.IControl IStudio.ActiveWindow { get; }

        Prisarix.Studio.Solution.IItemObject IStudio.ActiveItem
        {
            get => ActiveItem;
            set { ActiveItem = value; }
        }

        #endregion ActiveItem
        /// <summary>
        /// The plug-in system shares this instance's Reflector. The exception handlers are attached
        /// before Start runs.
        /// </summary>
        private Studio() { PlugIns = new PlugInSystem(Reflector);        ControlAppDomain();            }

        static Studio _studio;

        internal static Action<IStudio> OnInstanceCreation;

        public static Studio Instance
        {
            get
            {
                // Creation is lazy and errors are only logged. If the constructor fails, _studio
                // stays null, the getter throws NullReferenceException and the next access tries
                // again. A failure in the hook or in Start leaves the partly started instance
                // stored.
                if (_studio == null)
                {
                    try
                    {
                        _studio = new Studio();

                        // The hook receives the instance before Start, so it runs before any
                        // plug-in loads.
                        OnInstanceCreation?.Invoke(_studio);
                        
                        _studio.Start();
                    }
                    catch (Exception exc)
                    {
                        exc.Log("Launch studio instance error");
                    }
                }
               
                return _studio ?? throw new NullReferenceException();
            }
        }

        [SecurityPermission(SecurityAction.Demand,
        Flags = SecurityPermissionFlag.ControlAppDomain)]
        public void ControlAppDomain()
        {
            // Exceptions on the UI thread and unhandled exceptions on any thread both reach
            // ShowError, which only logs them.
            Application.ThreadException +=
            new System.Threading.ThreadExceptionEventHandler(
            Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException +=
            new UnhandledExceptionEventHandler(
            CurrentDomain_UnhandledException);
        }

        private void Application_ThreadException(object sender,
        System.Threading.ThreadExceptionEventArgs e)
        {
            ShowError(e.Exception);
        }

        private void CurrentDomain_UnhandledException(object sender,
        UnhandledExceptionEventArgs e)
        {
            // If ExceptionObject is not an Exception, the cast yields null.
            ShowError(e.ExceptionObject as Exception);
        }

        private void ShowError(Exception exc)
        {
            ExceptionLogger.Log(exc);
        }
        
        #region IStudio

        public MainWindow MainForm => UIExtension.Form as MainWindow;

        public Prisarix.Studio.Solution.IItemObject ActiveItem
        {
            get => _activeItem;
            set
            {
                // The explorer, found through the bar named "Solution Explorer", is updated only
                // when the item really changes.
                if (!ReferenceEquals(value, _activeItem))
                {
                    if (MainForm.Bars["Solution Explorer"].Control is WorkspaceExplorer workspaceExplorer)
                    {
                        workspaceExplorer.SelectedItem = value;
                    }
                }
                // A persistent auto-load item that is not yet open is opened from its own Path on
                // every assignment, including reassigning the same item.
                if (value is IPersistent persistent && value.ItemType.IsAutoLoad
                    && !persistent.IsOpened)
                {
                    persistent.Open(persistent.Path);
                }
                _activeItem = value;
                // Selection follows ActiveItem, which also selects and refreshes the value in Upp
                // when Upp exists.
                Selection = value;
            }
        }

        public IDocument ActiveDocument => ActiveItem as IDocument;

        public IProject ActiveProject => ActiveItem as IProject;

        public object Selection
        {
            get => _sel;
            set
            {
                _sel = value;
                if (MainForm.Upp != null)
                {
                    MainForm.Upp.Select(value);
                    MainForm.Upp.Refresh();
                }
            }
        }
        #endregion IStudio

        public string SettingsPath
        {
            get
            {
                // settings.data is looked up in the folder of the assembly that holds
                // PlugInSystem.
                string applicationPath = Path.GetDirectoryName(typeof(PlugInSystem).Assembly.Location);
                return Prisarix.OS.PathCombiner.Combine(applicationPath,"settings.data");
            }
        }

        public bool Start()
        {
            /*NeedSplash*/
            var needSplash = true;
            // The splash is skipped only if the file exists, loads as XML and its root has a
            // NoSplash child. A read or parse error is logged and the splash is shown.
            try
            {
                if (File.Exists(SettingsPath))
                {
                    var settings = new System.Xml.XmlDocument();
                    settings.Load(SettingsPath);
                    var splashNode = settings.DocumentElement.SelectSingleNode("NoSplash");

                    if (splashNode != null)
                    {
                        needSplash = false;
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
            }

            if (needSplash)
            {
                SplashExtension.Show();
            }

            Bars.Add(new Upp());
            PlugIns.LoadPlugins();

            // Subscribed before InvokeStartEnded, so StartupProjectAction runs after every
            // extension's OnStartUp has been called.
            Startup.StartUpEnded += OnFistDocOpened;

            _saveBackup = Config.BackupAction;

            foreach (PlugIn plugIn in PlugIns.PlugIns)
            {
                Trace.WriteLine("AddIn "+plugIn.Name+" Start OnStartUp");
                foreach (IExtension extension in plugIn.Extensions)
                {
                    // Each OnStartUp is guarded on its own, so a failing extension is logged and
                    // traced and the rest still start.
                    try
                    {
                        extension.OnStartUp(this);
                    }
                    catch (Exception exc)
                    {
                        exc.Log("AddIn " + plugIn.Name + " OnStartUp Failed: ");
                        Trace.WriteLine("AddIn " + plugIn.Name + " OnStartUp Failed: ");
                        Trace.WriteLine(exc.ToString());
                    }
                }
                Trace.WriteLine("AddIn " + plugIn.Name + " End OnStartUp");
            }
            
            if (needSplash)
            {
                SplashExtension.HideSplash();
            }
            Startup.InvokeStartEnded();
            return true;
        }

        private void StartupProjectAction()
        {
            // Any other StartupAction value does nothing.
            switch (Config.StartupAction)
            {
                case ConfigGeneral.OnStartup.OpenProjectDialog:
                    Studio.Instance.ExecuteCommand(new OpenSolutionCommand());
                    break;
                case ConfigGeneral.OnStartup.NewProject:
                    Studio.Instance.ExecuteCommand(new NewProjectCommand());
                    break;
                case ConfigGeneral.OnStartup.OpenLastWorkspace:
                    LoadLastWorkspace();
                    break;
            }
        }

        private void OnFistDocOpened(object sender, EventArgs e)
        {
            StartupProjectAction();
        }

        private void LoadLastWorkspace()
        {
            try
            {
                string solution = RecentProjectCommand.GetLastProject();
                // With no last project recorded, the studio starts without a workspace. An error
                // while opening it is only logged.
                if (string.IsNullOrEmpty(solution))
                {
                    return;
                }
                Instance.Workspace.Open(solution);
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
            }
        }

        public bool Quit()
        {
            if (Workspace.IsOpened)
            {
                ExecuteCommand(new CloseSolutionOnQuitCommand());
                // If the workspace is still open after the close command, quitting is abandoned
                // and false is returned.
                if (Workspace.IsOpened)
                {
                    return false;
                }
            }
            // QuitCommand is not a thread command, so it runs inline. With the workspace closed,
            // DoCommand then also stops the command worker.
            ExecuteCommand(new QuitCommand());
            return true;
        }

        internal void _Quit()
        {
            if (Instance.Workspace.IsOpened)
            {
                return;
            }

            // Order is every OnShutDown, then the form's state is saved and the form closed, then
            // every OnDisconnect. No call is guarded per extension, so an exception ends the
            // remaining steps.
            foreach (PlugIn plugIn in PlugIns.PlugIns)
            {
                foreach (IExtension extension in plugIn.Extensions)
                {
                    extension.OnShutDown(this);
                }
            }

            MainForm.SaveState();
            MainForm.ExitRequested = true;
            MainForm.SafeClose();

            foreach (PlugIn plugIn in PlugIns.PlugIns)
            {
                foreach (IExtension extension in plugIn.Extensions)
                {
                    extension.OnDisconnect(this);
                }
            }
        }

        public IUndoContext SetUndoContext(object obj)
        {
            // Makes the context for obj current and returns it. The cast throws
            // InvalidCastException if GetContext yields another type.
            UndoContext context = (UndoContext)UndoManager.GetContext(obj);
            UndoManager.CurrentContext = context;
            return context;
        }

        public void ReportError(Exception exception)
        {
            // The dialog is owned by the main form only while the form exists and is visible. The
            // stack trace is the body and the message is the title.
            var form = (IWin32Window)MainForm;
            if (!ReferenceEquals(form, null) && MainForm.Visible)
            {
                MessageBox.Show(form, exception.StackTrace, exception.Message, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(exception.StackTrace, exception.Message, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region ICommandProcessor

        /// <summary>
        /// Command state, execution and bars are all delegated to UIExtension and its
        /// CommandProcessor.
        /// </summary>
        public bool IsBusy => UIExtension.CommandProcessor.IsBusy;

        public CommandList Commands => UIExtension.CommandProcessor.Commands;

        public BarList Bars => UIExtension.Bars;

        public void ExecuteCommand(ICommand command)
        {
            UIExtension.CommandProcessor.ExecuteCommand(command);
        }

        IReflector IStudio.Reflector => Reflector;

        IBars IStudio.Bars => Bars;

        ICommands IStudio.Commands => Commands;

        #endregion ICommandProcessor


        /// <summary>
        /// Services are held in a ServiceContainer private to this instance.
        /// </summary>
        public void AddService(Type serviceType, object service)
        {
            _services.AddService(serviceType, service);
        }

        public void RemoveService(Type serviceType)
        {
            _services.RemoveService(serviceType);
        }

        public object GetService(Type serviceType)
        {
            return _services.GetService(serviceType);
        }

        /// <summary>
        /// Always supported and enabled, so CheckCommand never drops it. Do runs _Quit on the
        /// singleton.
        /// </summary>
        internal sealed class QuitCommand : ICommand
        {
            #region ICommand

            /// <summary>
            /// Target reads return null and writes are discarded.
            /// </summary>
            public object Target { get => null; set {}
            }

            public bool Supported => true;

            public bool IsVisible => true;

            public bool Enabled => true;

            public void Do()
            {
                Instance._Quit();
            }
            #endregion ICommand
        }
    }
}
