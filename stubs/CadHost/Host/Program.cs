// Stand-in (CAD host, not the product): the CAD program that loads the add-in. Its exe is named "ncad", so the
// add-in takes the process for a CAD process (Prisarix.Utils' CadPlatform). It does the CAD's part: starts the
// platform the way the add-in's load does (InitializeContainer, then the module storage's RunSystem, then the Studio
// through its factory), then runs the [CadCommand]s named on its command line: the add-in's command register adds each
// command to the host's command table (ICadCommandService.AddCommand, with the function to call), and the host calls that function by name.
//
// Usage: mono ncad.exe [--product <name>] [--project <folder>] [--menu] [--dump] [--stay] [--input "<answer>;<answer>;..."] [command name ...]
// (the options in any order, before the commands).
// --product starts that product, as the CAD is started with a product's profile: Electrica (without it), SCS, OPS, Heating
// or ASU, in any case. The host loads the product's own assembly (Prisarix.<name>: its application information and its
// Studio plug-in) before the platform starts, and prints "application: <name>, user data <folder>" after the start.
// --project opens a plain project in that folder before the commands run (the host's project service holds it open
// with the current drawing as its one paper, and the add-in's project settings are loaded from that folder, as when
// the CAD opens a project); "project: <folder>" says so, then "paper <id>: <file>" for each paper of the project.
// Output, one line each: "start: ok" or "start: failed <innermost exception type>: <message>" (the whole exception
// goes to the error output), after a "studio: logged <error>" line for each error the Studio's start logged, then per
// command "command <name>: ran",
// "command <name>: not registered" or "command <name>: failed <errors>" (a command line that a command sends to run
// after it runs, and is listed so, when it ends; the CAD's QUIT ends the command line); "registered: <names>" lists the
// commands in the host's table; lines of the native stand-ins (e.g. the protection manager's) go to the error output. Exit code: 0 when the start and every command ran, 1 otherwise.
// "mono ncad.exe --vtables" prints, for each [NativeComponent] interface (and each [NativeAPI] interface of the native
// objects they hand out), its methods in the vtable slot order in which the add-in's wrappers call them (what the
// native stand-ins in ../native must follow).
// --menu (the CAD's right-click in the drawing): after the commands, the host asks the add-in for the context menu of
// the objects picked (the add-in's menu builder over its [CommandBuilder]s; the stand-in's user picks none), and prints
// "menu item <command>: <label>" for each item, then "menu: <count> items", or "menu: failed <error>".
// --dump (the host's own listing, not the add-in's): after the commands, "object <handle>: <type> (deposit <id>)" for
// each object the stand-in's drawing holds (its handle, the wise-object type the add-in gave it by the type's first
// name, its deposit: the element type's id), ", erased" inside the brackets for one erased (a drawing keeps an
// erased object until it is saved), after the brackets where a live one stands ("contour x,y,z ..." for its vertices,
// else "at x,y,z", its centre); a data object (no wise object) is listed "data <handle>: <its data type>", then
// " named <name> in <deposit>" for a named one, " of <handle>" for one that belongs to an object (its data record's
// parent) and " (erased)" for an erased one; a contour's rectangles follow its vertices (", rect <name>: <4 corners>"),
// then ", highlighted r,g,b" for one the drawing shows highlighted, then an object's 3D view (", 3D <kind of each
// view>"); then "objects: <count>" (the objects not erased, data objects too), "selection: <handles>" for the objects
// left picked, and "view: <paper view>, visual style <style>" (", axonometric" after it once the view is turned so).
// --input: the answers typed at the drawing's command line for the commands' prompts, ";" between them, in the order
// the prompts take them (../native/CommandLine.cpp): a point "x,y[,z]", an angle in degrees, an empty answer for Enter
// (it closes a contour's points), a point where an object is picks it. SELECT, the CAD's own command, picks objects so
// (Enter ends the set) and leaves them picked for the next command, which takes them off when it ends. Each prompt echoes "console: <prompt> <answer>"; with no answer left it ends
// cancelled, as with no user at all. "input: <n> answers not taken" after the commands tells of answers left over. The process ends when the command line is done, as the CAD's does (a thread the add-in's start left
// running, e.g. the Studio's splash, whose main window is not built under Mono, does not hold it open).
// After the start the host opens its drawing, which raises the add-in's FirstDocToBeOpened (IAcadAppEventService), as
// the CAD's first drawing does through the callbacks the add-in gives its native part: the products' chats start then.
// --stay: a CAD runs until its user closes it. After the commands, while a window of its palettes is shown (the chat
// palette of BIM_AI_CHAT, ASU_AI_CHAT), the host runs its message loop ("palettes: <n> open"), so the user works in
// them, and ends when the last is closed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Prisarix;
using Prisarix.ModuleBase;

namespace CadHost
{
    internal static class Program
    {
        /// <summary>
        /// The add-in's assemblies besides the library that the CAD loads: the products' chats (Prisarix.CAE.AiChat and Prisarix.ASU.AiChat, which
        /// open the chat palette), an assembly of their own beside the library.
        /// </summary>
        private static readonly string[] AddInAssemblies = { "Prisarix.AiChat" };

        /// <summary>The products, each an application of its own in the assembly Prisarix.&lt;product&gt;; the first starts without --product.</summary>
        private static readonly string[] Products = { "Electrica", "SCS", "OPS", "Heating", "ASU" };

        // The host's own command line in its native part (../native/NativeComponents.cpp).
        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getCommandCount();

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CadHost_getCommandName(int index);

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern int CadHost_runCommand(string name);

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void CadHost_openProject(string folder);

        // The host's listing of its drawing (../native/Drawing.cpp, in the wise objects' library): the objects it
        // holds, by handle and type.
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectCount();

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CadHost_getObjectHandle(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectType(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectDeposit(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_isObjectErased(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_isDataObject(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CadHost_getDataObjectParent(int index);

        // A data object's data type (0), name (1) and deposit (2).
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CadHost_getDataObjectText(int index, int part);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectVertexCount(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CadHost_getObjectVertex(int index, int vertex, out Prisarix.Utils.Point3d.Point3d pos);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CadHost_getObjectCenter(int index, out Prisarix.Utils.Point3d.Point3d pos);

        // A contour's rectangles (name, four corners) and an object's 3D views (the kind of each).
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectRectCount(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CadHost_getObjectRectName(int index, int rect);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CadHost_getObjectRectVertex(int index, int rect, int vertex, out Prisarix.Utils.Point3d.Point3d pos);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectViewCount(int index);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CadHost_getObjectView(int index, int view);

        // The drawing's selection set (the handles picked) and its view (the paper's view, the visual style).
        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getSelectionCount();

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint CadHost_getSelectionHandle(int index);

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getPaperView();

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getVisualStyle();

        // The host's command line (../native/CommandLine.cpp): the answers typed for the commands' prompts
        // (";" between them, an empty one for Enter), and how many no prompt took.
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void CadHost_typeAnswers(string answers);

        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getAnswersLeft();

        // The command line's queue: the next line that a command sent to run after it (null for none).
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CadHost_nextQueuedCommand();

        // An object's highlight colour (0xRRGGBB, -1 for none), and whether the drawing's view is the axonometric one.
        [DllImport("CwWiseObject.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_getObjectHighlight(int index);

        [DllImport("CwCenterCore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int CadHost_isAcsonView();

        private static int Main(string[] args)
        {
            var exitCode = Run(args);
            Console.Out.Flush();
            Environment.Exit(exitCode);
            return exitCode;
        }

        private static int Run(string[] args)
        {
            if (args.Length == 1 && args[0] == "--vtables")
            {
                InteropAssembly.PrintVtables(typeof(CwPlatform).Assembly);
                return 0;
            }

            string project = null, product = Products[0];
            bool menu = false, dump = false, stay = false;
            string input = null;
            for (; args.Length >= 1; args = args.Skip(1).ToArray())
            {
                if (args[0] == "--product" && args.Length >= 2)
                {
                    product = Products.FirstOrDefault(name => string.Equals(name, args[1], StringComparison.OrdinalIgnoreCase));
                    if (product == null)
                    {
                        Console.WriteLine($"start: failed no product {args[1]} (one of {string.Join(", ", Products)})");
                        return 1;
                    }

                    args = args.Skip(1).ToArray();
                }
                else if (args[0] == "--project" && args.Length >= 2)
                {
                    project = System.IO.Path.GetFullPath(args[1]);
                    args = args.Skip(1).ToArray();
                }
                else if (args[0] == "--menu")
                {
                    menu = true;
                }
                else if (args[0] == "--dump")
                {
                    dump = true;
                }
                else if (args[0] == "--stay")
                {
                    stay = true;
                }
                else if (args[0] == "--input" && args.Length >= 2)
                {
                    input = args[1];
                    args = args.Skip(1).ToArray();
                }
                else
                {
                    break;
                }
            }

            Console.WriteLine($"host: process {Process.GetCurrentProcess().ProcessName}");
            // The host shows no dialogs: the add-in reports errors without asking.
            CwPlatform.Silent = true;
            // The host tells the add-in the system it runs on (the add-in takes Windows until told).
            Prisarix.OS.SetOsType(Environment.OSVersion.Platform == PlatformID.Unix ? "Linux" : Environment.OSVersion.Platform.ToString());
            // The CAD loads the add-in on its window thread, which has the Windows Forms synchronization context.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            var errors = new List<string>();
            ListenToExceptionLogger(errors);
            // The palettes' windows shown (Avalonia windows, on this thread), followed for --stay.
            var shown = new HashSet<Avalonia.Controls.Window>();
            System.Threading.CancellationTokenSource allClosed = null;
            if (stay)
            {
                Avalonia.AvaloniaObjectExtensions.AddClassHandler<Avalonia.Controls.Window>(Avalonia.Visual.IsVisibleProperty.Changed, (window, _) =>
                {
                    if (window.IsVisible)
                    {
                        shown.Add(window);
                    }
                    else if (shown.Remove(window) && shown.Count == 0)
                    {
                        allClosed?.Cancel();
                    }
                });
            }

            try
            {
                var failed = InteropAssembly.Build(typeof(CwPlatform).Assembly, Console.Error.WriteLine);
                foreach (var failure in failed)
                {
                    Console.WriteLine($"interop failed: {failure}");
                }

                // The CAD loads the add-in's assemblies before the add-in starts its platform, whose type scan takes the
                // add-in's loaded assemblies: the started product's own, then the others.
                foreach (var name in AddInAssemblies.Prepend("Prisarix." + product))
                {
                    Assembly.Load(name);
                }

                CwPlatform.InitializeContainer();
                Console.WriteLine($"platform: {CwPlatform.CadPlatform}");
                CwPlatform.ResolveNotNull<ICwModuleStorage>().RunSystem();
                // The module storage logs what a component throws as it initializes or activates, and goes on.
                if (errors.Count > 0)
                {
                    Console.WriteLine($"start: failed {OneLine(string.Join(" | ", errors))}");
                    return 1;
                }

                // Then the Studio, the project manager that runs inside the CAD: its start loads the plug-ins and
                // starts their extensions (the CAE application installs the symbol types of each plug-in's
                // assembly). It logs what an extension throws and goes on; under Mono its WPF main window is not
                // built, so what it logs is listed ("studio: logged <error>") and the commands run.
                var paths = CwPlatform.ResolveNotNull<Prisarix.Acad.IGlobVarsService>();
                InstallUserData(paths);
                CwPlatform.ResolveNotNull<Prisarix.Studio.IStudioFactory>().Create();
                // The CAD opens its drawing: its native part calls the add-in's FirstDocToBeOpened.
                CwPlatform.ResolveNotNull<Prisarix.Acad.IAcadAppEventService>().OnFirstDocToBeOpened();
                foreach (var error in errors)
                {
                    Console.WriteLine($"studio: logged {OneLine(error)}");
                }

                errors.Clear();
                Console.WriteLine($"application: {CwPlatform.ResolveNotNull<Prisarix.Studio.Utils.IApplicationInformation>().ApplicationName}, user data {paths.UserDataPath}");
                Console.WriteLine("start: ok");
                if (project != null)
                {
                    OpenProject(project);
                    Console.WriteLine($"project: {project}");
                    // The project's papers as the add-in reads them through its wrapper of the host's project service.
                    CwPlatform.ResolveNotNull<Prisarix.Acad.Interop.NativeComponent.IEngProjectService>().GetPaperList(out var papers, out var paperIds);
                    for (var i = 0; i < papers.Length; i++)
                    {
                        Console.WriteLine($"paper {paperIds[i]}: {papers[i]}");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"start: failed {OneLine(Innermost(ex))}");
                Console.Error.WriteLine(ex);
                return 1;
            }

            // The commands the add-in added to the host's command table (its command register adds each one there).
            var names = Enumerable.Range(0, CadHost_getCommandCount()).Select(i => Marshal.PtrToStringUni(CadHost_getCommandName(i))).ToList();
            Console.WriteLine($"registered: {string.Join(" ", names)}");

            // What is typed at the command line for the commands' prompts, taken in order as they ask.
            if (input != null)
            {
                CadHost_typeAnswers(input);
            }

            var exitCode = 0;
            // A command line that a command sends to run after it (IAcadCmdService.SendStringToExecute) runs when it ends,
            // before the next command named; the CAD's QUIT (found 2) ends the command line.
            var named = new Queue<string>(args);
            for (string name; (name = Marshal.PtrToStringUni(CadHost_nextQueuedCommand()) ?? (named.Count > 0 ? named.Dequeue() : null)) != null;)
            {
                errors.Clear();
                var found = 0;
                // The drawing's command line leaves its idle prompt while the command runs and comes back to it after,
                // raising the events the add-in's idle watchers hook (HostMgd's Editor).
                var editor = HostMgd.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Editor;
                try
                {
                    editor?.LeaveQuiescentState();
                    // As the CAD's command line does: the host calls the function the add-in gave for the command;
                    // the add-in's command handler logs what a command throws.
                    found = CadHost_runCommand(name);
                }
                catch (Exception ex)
                {
                    errors.Add(OneLine(Innermost(ex)));
                    Console.Error.WriteLine(ex);
                }
                finally
                {
                    editor?.EnterQuiescentState();
                }

                if (found == 0 && errors.Count == 0)
                {
                    Console.WriteLine($"command {name}: not registered");
                    exitCode = 1;
                }
                else if (errors.Count == 0)
                {
                    Console.WriteLine($"command {name}: ran");
                    if (found == 2)
                    {
                        break;
                    }
                }
                else
                {
                    Console.WriteLine($"command {name}: failed {OneLine(string.Join(" | ", errors))}");
                    exitCode = 1;
                }
            }

            var left = CadHost_getAnswersLeft();
            if (left > 0)
            {
                Console.WriteLine($"input: {left} answers not taken");
            }

            if (menu && !ContextMenu())
            {
                exitCode = 1;
            }

            if (dump)
            {
                Dump();
            }

            if (shown.Count > 0)
            {
                Console.WriteLine($"palettes: {shown.Count} open");
                Console.Out.Flush();
                allClosed = new System.Threading.CancellationTokenSource();
                Avalonia.Threading.Dispatcher.UIThread.MainLoop(allClosed.Token);
            }

            return exitCode;
        }

        /// <summary>
        /// The CAD's right-click: the add-in builds the context menu of the objects picked (none: the stand-in's user picks
        /// none) from its command builders, each asked whether it serves them.
        /// </summary>
        private static bool ContextMenu()
        {
            try
            {
                var items = CwPlatform.ResolveNotNull<Prisarix.Acad.CadContextMenu.IMenuBuilder>()
                                      .GetSupportedContextMenuCommands(new List<Prisarix.Acad.GlobalId>());
                foreach (var item in items)
                {
                    Console.WriteLine($"menu item {item.Command.Name}: {item.Label}");
                }

                Console.WriteLine($"menu: {items.Count} items");
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"menu: failed {OneLine(Innermost(ex))}");
                Console.Error.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// The host's listing of its drawing: each object it holds with the type the add-in created it with (a data object
        /// with its data type, name and deposit).
        /// </summary>
        private static void Dump()
        {
            var count = CadHost_getObjectCount();
            var live = 0;
            for (var i = 0; i < count; i++)
            {
                var erased = CadHost_isObjectErased(i) != 0;
                live += erased ? 0 : 1;
                if (CadHost_isDataObject(i) != 0)
                {
                    string Part(int part) => Marshal.PtrToStringUni(CadHost_getDataObjectText(i, part));
                    var name = Part(1);
                    var parent = CadHost_getDataObjectParent(i);
                    Console.WriteLine($"data {CadHost_getObjectHandle(i)}: {Part(0)}{(name.Length > 0 ? $" named {name} in {Part(2)}" : string.Empty)}{(parent != 0 ? $" of {parent}" : string.Empty)}{(erased ? " (erased)" : string.Empty)}");
                    continue;
                }

                Console.WriteLine($"object {CadHost_getObjectHandle(i)}: {TypeName(CadHost_getObjectType(i))} (deposit {CadHost_getObjectDeposit(i)}{(erased ? ", erased" : string.Empty)}){(erased ? string.Empty : Where(i))}");
            }

            Console.WriteLine($"objects: {live}");
            var selected = Enumerable.Range(0, CadHost_getSelectionCount()).Select(CadHost_getSelectionHandle).ToList();
            if (selected.Count > 0)
            {
                Console.WriteLine($"selection: {string.Join(" ", selected)}");
            }

            Console.WriteLine($"view: {FirstName(typeof(Prisarix.Acad.ViewsEnum), CadHost_getPaperView())}, visual style {FirstName(typeof(Prisarix.Acad.CadVisualStyles), CadHost_getVisualStyle())}{(CadHost_isAcsonView() != 0 ? ", axonometric" : string.Empty)}");
        }

        // Where a live object stands: a contour's vertices, else an element's centre.
        private static string Where(int index)
        {
            var count = CadHost_getObjectVertexCount(index);
            var points = new List<string>();
            for (var v = 0; v < count; v++)
            {
                CadHost_getObjectVertex(index, v, out var vertex);
                points.Add(Text(vertex));
            }

            CadHost_getObjectCenter(index, out var center);
            var where = count > 0 ? $" contour {string.Join(" ", points)}" : $" at {Text(center)}";
            for (var r = 0; r < CadHost_getObjectRectCount(index); r++)
            {
                var corners = Enumerable.Range(0, 4).Select(v =>
                {
                    CadHost_getObjectRectVertex(index, r, v, out var corner);
                    return Text(corner);
                });
                where += $", rect {Marshal.PtrToStringUni(CadHost_getObjectRectName(index, r))}: {string.Join(" ", corners)}";
            }

            var views = Enumerable.Range(0, CadHost_getObjectViewCount(index)).Select(v => Marshal.PtrToStringAnsi(CadHost_getObjectView(index, v))).ToList();
            var highlight = CadHost_getObjectHighlight(index);
            where += highlight >= 0 ? $", highlighted {highlight >> 16},{(highlight >> 8) & 0xFF},{highlight & 0xFF}" : string.Empty;
            return views.Count > 0 ? $"{where}, 3D {string.Join(" ", views)}" : where;
        }

        private static string Text(Prisarix.Utils.Point3d.Point3d point) =>
            string.Join(",", new[] { point.X, point.Y, point.Z }.Select(v => v.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture)));

        // The wise-object type's name as first declared (its later names are other spellings of the same value).
        private static string TypeName(int type) => FirstName(typeof(Prisarix.Acad.WiseObjectType), type);

        // An enum value's name as first declared.
        private static string FirstName(Type enumType, int value) =>
            enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => Convert.ToInt32(f.GetValue(null)) == value)?.Name ?? value.ToString();

        /// <summary>
        /// Opens a plain project in the folder, as the CAD does when the user opens one: its project service holds the
        /// project open with the current drawing as its paper, and the add-in loads its project settings from the folder
        /// (the project's file, named as the folder, stands in it).
        /// </summary>
        private static void OpenProject(string folder)
        {
            System.IO.Directory.CreateDirectory(folder);
            CadHost_openProject(folder);
            CwPlatform.ResolveNotNull<Prisarix.CAE.Module.ICaeServiceSettingsManager>()
                .OpenProject(System.IO.Path.Combine(folder, System.IO.Path.GetFileName(folder)));
        }

        /// <summary>
        /// The installer's part, which the host plays before the Studio starts the products: the files that the add-in's
        /// install folder ships under UserData and the running application's user data folder lacks are copied there
        /// (an installed user's own files stay as they are).
        /// </summary>
        private static void InstallUserData(Prisarix.Acad.IGlobVarsService paths)
        {
            var shipped = System.IO.Path.Combine(paths.InstallPath, "UserData");
            if (!System.IO.Directory.Exists(shipped))
            {
                return;
            }

            foreach (var file in System.IO.Directory.GetFiles(shipped, "*", System.IO.SearchOption.AllDirectories))
            {
                var target = System.IO.Path.Combine(paths.UserDataPath, file.Substring(shipped.Length + 1));
                if (!System.IO.File.Exists(target))
                {
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                    System.IO.File.Copy(file, target);
                }
            }
        }

        private static Exception Innermost(Exception exception)
        {
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;
            }

            return exception;
        }

        private static string OneLine(object value) =>
            string.Join(" ", (value is Exception ex ? $"{ex.GetType().FullName}: {ex.Message}" : value.ToString())
                             .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        /// The add-in's command handler logs a command's exception through its ExceptionLogger (not in every build of
        /// the library yet, so it is found by name): each one logged is added to the errors.
        /// </summary>
        private static void ListenToExceptionLogger(List<string> errors)
        {
            var loggerEvent = typeof(CwPlatform).Assembly.GetType("Prisarix.Studio.Utils.ExceptionLogger")?.GetEvent("ExceptionOccured");
            if (loggerEvent == null)
            {
                return;
            }

            EventHandler<EventArgs> onLogged = (sender, e) =>
            {
                var errorInfo = e.GetType().GetProperty("ErrorInfo")?.GetValue(e);
                errors.Add(errorInfo?.GetType().GetProperty("Description")?.GetValue(errorInfo) as string ?? "logged exception");
            };
            loggerEvent.AddEventHandler(null, Delegate.CreateDelegate(loggerEvent.EventHandlerType, onLogged.Target, onLogged.Method));
        }
    }
}
