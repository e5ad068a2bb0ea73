/*
 * Static tracker of per-command diagnostics. StartCommand and EndCommand bracket a command: they
 * record time and memory into a per-run CommandDiagnosticInfo and add totals into a per-name
 * CommandAverageDiagnosticInfo. Starting a command while another runs pushes the running one onto
 * a stack, and ending pops it back. After each command the memory check runs. If memory stays
 * short after a forced collection, a warning is shown once through the resolved
 * IDiagnosticsService. The object-counter methods bump whichever current records exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Text;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UserExperience;
using Prisarix.Studio.Utils;
using Prisarix.Utils.OperationSystem;

namespace Prisarix.Utils
{
    public static class DiagnosticsService
    {
        #region Fields

        /// <summary>
        /// Run record of the command now executing. It is null when no command is active.
        /// </summary>
        private static CommandDiagnosticInfo _curCommandInfo;
        /// <summary>
        /// Aggregate for the command name of _curCommandInfo. It is null when no command is active.
        /// </summary>
        private static CommandAverageDiagnosticInfo _curCommandDiagnosticInfo;

        /// <summary>
        /// Baselines captured in StartCommand that EndCommand subtracts from its own readings.
        /// </summary>
        private static long _startManagedMem;
        private static long _startUnManagedMem;

        /// <summary>
        /// Suspended outer commands. The last element is the most recently suspended and is
        /// restored first.
        /// </summary>
        private static readonly List<CommandDiagnosticInfo> _curCommands;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// StartTime is the moment the class is first used, which GetStatsString reports as uptime.
        /// </summary>
        static DiagnosticsService()
        {
            CustomTypesRefs = new List<Type>();
            CommandStats = new ObservableCollection<CommandDiagnosticInfo>();
            CommandStack = new List<string>();
            CommandDiagnosticInfo = new Dictionary<string, CommandAverageDiagnosticInfo>();
            _curCommands = new List<CommandDiagnosticInfo>();
            StartTime = DateTime.Now;

            try
            {
                var processName = Process.GetCurrentProcess().ProcessName;
            }
            catch (Exception)
            {
            }
        }

        #endregion Constructors

        #region Properties

        public static DateTime StartTime { get; set; }

        /// <summary>
        /// Callers add types here. A type added after a command name's aggregate exists gets no
        /// aggregate counter for that name.
        /// </summary>
        public static List<Type> CustomTypesRefs { get; }

        /// <summary>
        ///     Объем используемой unmanaged памяти в байтах
        /// </summary>
        public static long UnManagedMemoryUsed
        {
            get
            {
                // Unmanaged memory is private bytes minus the managed figure.
                var memoryUsed = Process.GetCurrentProcess().PrivateMemorySize64- ManagedMemoryUsed;

                return memoryUsed;
            }
        }

        /// <summary>
        ///     Объем используемой managed памяти в байтах
        /// </summary>
        public static long ManagedMemoryUsed
        {
            get
            {
                try
                {
                    return                                                             0;
                }
                catch (Exception)
                {
                    return                                                             0;
                }
            }
        }

        /// <summary>
        ///     Перечень команд, исполняемых с запуска Evvivel
        /// </summary>
        public static ObservableCollection<CommandDiagnosticInfo> CommandStats { get; }

        /// <summary>
        ///     Стэк команд, исполняемых с запуска Evvivel
        /// </summary>
        public static List<string> CommandStack { get; }

        /// <summary>
        ///     Словарь усредненых значений диагностики результатов исполнения команд
        /// </summary>
        public static Dictionary<string, CommandAverageDiagnosticInfo> CommandDiagnosticInfo { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        ///     Выполняет сборку мусора, не возвращает управления до окончания.
        /// </summary>
        public static void CollectGc()
        {
            // The second collection reclaims objects whose finalizers ran during the wait.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Collects first, then rechecks, so only a shortage that survives a full collection leads
        /// to a warning. The flag limits the warning to once per process.
        /// </summary>
        private static void ProcessOutOfMemory()
        {
            CollectGc();
            if (MemoryEnough())
                return;

            if (IsOutOfMemWarningSend)
                return;

            // Is3GSupportOn is always true on a 64-bit OS, so the ShowMemoryWarning branch is
            // taken there.
            ShowOutOfMemoryWarning(Is3GSupportOn);
            IsOutOfMemWarningSend = true;
        }

        /// <summary>
        /// Does nothing when Silent is set. If ShowMemoryWarning returns true, an error entry with
        /// the command history and memory stats is logged. ResolveNotNull throws if the container
        /// or service is unavailable.
        /// </summary>
        public static void ShowOutOfMemoryWarning(bool is3GSupport)
        {
            if (CwPlatform.Silent)
                return;

            if (is3GSupport)
            {
                if (CwPlatform.ResolveNotNull<IDiagnosticsService>().ShowMemoryWarning())
                {
                    var errorInfo = ExceptionLogger.CreateErrorInfo("OutOfMemoryWarning: " + DateTime.Now.ToString("d.M.yyyy HH:mm:ss"));
                    errorInfo.Description = GetStackInfo();
                    ExceptionLogger.Log(errorInfo, false);
                }
            }
            else
            {
                CwPlatform.ResolveNotNull<IDiagnosticsService>().ShowMemoryWarning3G();
            }
        }

        /// <summary>
        /// Prompts only on a 32-bit OS without the large address space, and only while
        /// NeedShow3GSupportMsg is true. A true answer from the prompt clears the flag, which stops
        /// later prompts.
        /// </summary>
        public static void Check3GbFlag()
        {
            if (CwPlatform.Silent)
                return;

            if (Is3GSupportOn == false && NeedShow3GSupportMsg)
            {
                NeedShow3GSupportMsg = CwPlatform.ResolveNotNull<IDiagnosticsService>().Show3GbFlagWarning() == false;
            }
        }

        public delegate void StartCommandDelegeate(string commandName);

        /// <summary>
        /// Both events fire first, before any bookkeeping, even when EndCommand finds no active
        /// command.
        /// </summary>
        public static event StartCommandDelegeate OnStartCommand;
        public static event StartCommandDelegeate OnEndCommand;

        /// <summary>
        /// Order: raise the event, push any running command and select records, take baselines,
        /// count the execution, create the reference counters, then log the start.
        /// </summary>
        internal static void StartCommand(string commandName)
        {
            OnStartCommand?.Invoke(commandName);

            SelectCurInfo(commandName);

            try
            {
                _startManagedMem        = ManagedMemoryUsed;
                // The unmanaged baseline is private bytes minus the managed baseline, mirroring
                // UnManagedMemoryUsed.
                _startUnManagedMem      = Process.GetCurrentProcess().PrivateMemorySize64 - _startManagedMem;

                _curCommandInfo.MemoryUsedBefore = Process.GetCurrentProcess().PrivateMemorySize64;
                _curCommandInfo.StartTime = DateTime.Now;
            }
            catch (InvalidOperationException )
            {
                // If process information fails, the baselines are zero and MemoryUsedBefore falls
                // back to the GC heap size. StartTime is left unset.
                _startManagedMem        = 0;
                _startUnManagedMem      = 0;
                _curCommandInfo.MemoryUsedBefore = GC.GetTotalMemory(false);
            }

            // Counted at start, so a command that never ends still adds to ExecuteCount.
            _curCommandDiagnosticInfo.ExecuteCount++;

            FillCustomTypeRefCountersOnStartCommand();

            UserExperienceService.Log(_curCommandInfo, false);
        }

        /// <summary>
        /// A new run record is always created. The aggregate is reused by name, or created on the
        /// first run. For example, when B starts inside A, A is pushed and B becomes current. When
        /// B ends, A is restored.
        /// </summary>
        private static void SelectCurInfo(string commandName)
        {
            if (_curCommandInfo != null)
            {
                _curCommands.Add(_curCommandInfo);
            }

            _curCommandInfo = new CommandDiagnosticInfo(commandName);

            if (!CommandDiagnosticInfo.ContainsKey(commandName))
            {
                CreateAverageCommandInfo(commandName);

                CommandDiagnosticInfo[commandName] = _curCommandDiagnosticInfo;
            }
            else
            {
                _curCommandDiagnosticInfo = CommandDiagnosticInfo[commandName];
            }
        }

        private static void CreateAverageCommandInfo(string commandName)
        {
            // Max starts at double.MinValue and Min at double.MaxValue, so the first measurement
            // replaces both.
            _curCommandDiagnosticInfo = new CommandAverageDiagnosticInfo(commandName)
                {MaxMemoryUsed = double.MinValue, MinMemoryUsed = double.MaxValue};

            foreach (var customTypeTuple in CustomTypesRefs)
            {
                var customTypeRefCounter = new CommandDiagnosticInfo.CustomTypeRefCounter();
                customTypeRefCounter.Before = 0;
                // One zeroed counter per custom type known at this moment.
                _curCommandDiagnosticInfo.CustomTypeRefCounters[customTypeTuple] = customTypeRefCounter;
            }
        }

        /// <summary>
        /// Closes whatever record is current. The name is only passed to OnEndCommand.
        /// </summary>
        internal static void EndCommand(string commandName)
        {
            OnEndCommand?.Invoke(commandName);

            if (_curCommandInfo == null)
                return;

            CommandStats.Add(_curCommandInfo);
            CommandStack.Add(_curCommandInfo.CommandName);

            // Collecting before measuring keeps garbage that is already released out of the after
            // figures.
            CollectGc();

            // -1 stays in both values when process information fails before assignment.
            long managedMem = -1;
            long unManagedMem = -1;


            try
            {
                managedMem = ManagedMemoryUsed - _startManagedMem;
                unManagedMem = Process.GetCurrentProcess().PrivateMemorySize64 - ManagedMemoryUsed - _startUnManagedMem;

                _curCommandInfo.MemoryUsedAfter = Process.GetCurrentProcess().PrivateMemorySize64;
                _curCommandInfo.EndTime = DateTime.Now;

            }
            catch (InvalidOperationException)
            {
                // On failure, the after value is the GC heap size and EndTime stays unset.
                _curCommandInfo.MemoryUsedAfter = GC.GetTotalMemory(false);
            }

            FillAvCommandInfo(managedMem, unManagedMem);
            FillCustomTypeRefCountersOnEndCommand();

            UserExperienceService.Log(_curCommandInfo, true);
            
            // Restoring the outer command comes before CheckMemory, so a warning happens with the
            // outer command current.
            ResetCurInfo();

            CheckMemory();
        }

        private static void ResetCurInfo()
        {
            if (_curCommands.Count == 0)
            {
                _curCommandInfo = null;
                _curCommandDiagnosticInfo = null;
            }
            else
            {
                // Pops the most recently suspended command and rebinds its aggregate by name.
                _curCommandInfo = _curCommands[_curCommands.Count - 1];
                _curCommands.RemoveAt(_curCommands.Count - 1);
                _curCommandDiagnosticInfo = CommandDiagnosticInfo[_curCommandInfo.CommandName];
            }
        }

        /// <summary>
        /// Adds this run into the aggregate and updates the extremes. For example, runs using 10
        /// and then 4 leave Max 10 and Min 4.
        /// </summary>
        private static void FillAvCommandInfo(long managedMem, long unmanagedMem)
        {
            _curCommandDiagnosticInfo.TotalMemoryUsed += _curCommandInfo.MemoryUsed;

            _curCommandInfo.ManagedMemoryUsed = managedMem;
            _curCommandInfo.UnManagedMemoryUsed = unmanagedMem;

            _curCommandDiagnosticInfo.ManagedMemoryUsed += _curCommandInfo.ManagedMemoryUsed;
            _curCommandDiagnosticInfo.UnManagedMemoryUsed += _curCommandInfo.UnManagedMemoryUsed;

            if (_curCommandInfo.MemoryUsed > _curCommandDiagnosticInfo.MaxMemoryUsed)
                _curCommandDiagnosticInfo.MaxMemoryUsed = _curCommandInfo.MemoryUsed;

            if (_curCommandInfo.MemoryUsed < _curCommandDiagnosticInfo.MinMemoryUsed)
                _curCommandDiagnosticInfo.MinMemoryUsed = _curCommandInfo.MemoryUsed;
        }

        /// <summary>
        /// Adds each run counter's Used into the aggregate's After. Types missing or null in either
        /// record are skipped.
        /// </summary>
        private static void FillCustomTypeRefCountersOnEndCommand()
        {
            foreach (var customTypeTuple in CustomTypesRefs)
            {
                if (_curCommandInfo.CustomTypeRefCounters.TryGetValue(customTypeTuple,
                                                                      out
                                                                          CommandDiagnosticInfo.CustomTypeRefCounter
                                                                          curInfoRefCounter))
                {
                    if (curInfoRefCounter == null)
                        continue;

                    if (_curCommandDiagnosticInfo.CustomTypeRefCounters.TryGetValue(customTypeTuple,
                                                                                    out CommandDiagnosticInfo.CustomTypeRefCounter refCounterAverage))
                    {
                        if (refCounterAverage == null)
                            continue;

                        refCounterAverage.After += curInfoRefCounter.Used;
                    }
                }
            }
        }

        private static void FillCustomTypeRefCountersOnStartCommand()
        {
            foreach (var customTypeTuple in CustomTypesRefs)
            {
                var customTypeRefCounter = new CommandDiagnosticInfo.CustomTypeRefCounter();
                // Fresh counters are made per run, so counts never carry over between runs.
                _curCommandInfo.CustomTypeRefCounters[customTypeTuple] = customTypeRefCounter;
            }
        }

        /// <summary>
        /// Always true on Linux. Elsewhere, it asks MemoryFailPoint to reserve about one ninth of
        /// private bytes, in MB. For example, 900 MB private gives a 100 MB check. The check is
        /// released at once by Dispose.
        /// </summary>
        public static bool MemoryEnough()
        {
            if (OS.CurrentOS == OsType.Linux)
                return true;

            try
            {
                using (new MemoryFailPoint((int)(Process.GetCurrentProcess().PrivateMemorySize64 / 9 / 1024 / 1024)))
                {
                    return true;
                }
            }
            catch (InsufficientMemoryException)
            {
                return false;
            }
        }

        private static void CheckMemory()
        {
            if (!MemoryEnough())
            {
                ProcessOutOfMemory();
            }
        }

        /// <summary>
        /// Outside a command neither record exists, so the call counts nowhere.
        /// </summary>
        public static void WoObjectCreated()
        {
            if (_curCommandInfo != null)
                _curCommandInfo.WoObjectCreated++;
            if (_curCommandDiagnosticInfo != null)
                _curCommandDiagnosticInfo.WoObjectCreated++;
        }

        public static void WoObjectDeleted()
        {
            if (_curCommandInfo != null)
                _curCommandInfo.WoObjectDeleted++;
            if (_curCommandDiagnosticInfo != null)
                _curCommandDiagnosticInfo.WoObjectDeleted++;
        }

        public static void DoObjectCreated()
        {
            if (_curCommandInfo != null)
                _curCommandInfo.DoObjectCreated++;
            if (_curCommandDiagnosticInfo != null)
                _curCommandDiagnosticInfo.DoObjectCreated++;
        }

        public static void DoObjectDeleted()
        {
            if (_curCommandInfo != null)
                _curCommandInfo.DoObjectDeleted++;
            if (_curCommandDiagnosticInfo != null)
                _curCommandDiagnosticInfo.DoObjectDeleted++;
        }

        public static ObservableCollection<CommandAverageDiagnosticInfo> CommandAverageStats
        {
            // Builds a new collection on every read, so adding to it does not change the
            // dictionary. The items are the same objects.
            get
            {
                var rez = new ObservableCollection<CommandAverageDiagnosticInfo>();
                foreach (var pair in CommandDiagnosticInfo)
                {
                    rez.Add(pair.Value);
                }

                return rez;
            }
        }

        #endregion Methods

        /// <summary>
        /// One line per finished command in run order, then a blank line, then the memory and
        /// uptime line.
        /// </summary>
        internal static string GetStackInfo()
        {
            var sb = new StringBuilder();
            foreach (var command in CommandStats)
            {
                sb.AppendLine(command.ToString());
            }
            sb.AppendLine();

            sb.AppendLine(GetStatsString());

            return sb.ToString();
        }

        #region 3 Gb for 32 bit

        /// <summary>
        /// Always true on a 64-bit OS. On a 32-bit OS, the large address space is on when the
        /// highest application address is at or above 2 GB. For example, 0x7FFEFFFF gives false and
        /// 0xBFFEFFFF gives true.
        /// </summary>
        public static bool Is3GSupportOn
        {
            get
            {
                if (Environment.Is64BitOperatingSystem)
                    return true;

                WinApi.SYSTEM_INFO pSI;
                pSI = new();
                WinApi.GetSystemInfo(ref pSI);
                // After the cast to int, masking with int.MinValue keeps only bit 31.
                return ((int) pSI.lpMaximumApplicationAddress & int.MinValue) != 0;
            }
        }

        #endregion

        #region Windows Api

        public class WinApi
        {
            [DllImport("kernel32.dll")]
            public static extern void GetSystemInfo([MarshalAs(UnmanagedType.Struct)] ref SYSTEM_INFO lpSystemInfo);

            /// <summary>
            /// The field order and types follow the Win32 SYSTEM_INFO layout. The nint fields
            /// follow pointer size.
            /// </summary>
            public struct SYSTEM_INFO
            {
                internal _PROCESSOR_INFO_UNION uProcessorInfo;
                public uint dwPageSize;
                public nint lpMinimumApplicationAddress;
                public nint lpMaximumApplicationAddress;
                public nint dwActiveProcessorMask;
                public uint dwNumberOfProcessors;
                public uint dwProcessorType;
                public uint dwAllocationGranularity;
                public ushort dwProcessorLevel;
                public ushort dwProcessorRevision;
            }

            /// <summary>
            /// dwOemId overlaps wProcessorArchitecture at offset 0 and wReserved at offset 2.
            /// </summary>
            [StructLayout(LayoutKind.Explicit)]
            public struct _PROCESSOR_INFO_UNION
            {
                [FieldOffset(0)]
                internal uint dwOemId;
                [FieldOffset(0)]
                internal ushort wProcessorArchitecture;
                [FieldOffset(2)]
                internal ushort wReserved;
            }

        }

        #endregion

        public static string GetStatsString()
        {
            // Bytes become megabytes rounded to two places, so 1572864 bytes shows as 1.5.
            // Duration makes the uptime non-negative even if StartTime is later than now.
            return string.Format(PlatformLocalizationDictionary.ВсегоИспользованоПамяти_Managed__0_Мб_Unmanaged__1_Мб_2_ВремяСМоментаЗапуска__3_.GetLocalizedString(),
                                 Math.Round(ManagedMemoryUsed / 1024.0 / 1024, 2),
                                 Math.Round(UnManagedMemoryUsed / 1024.0 / 1024, 2),
                                 Environment.NewLine,
                                 (DateTime.Now - StartTime).Duration());
        }

        /// <summary>
        /// Defaults to false, so Check3GbFlag never prompts until a caller sets this to true.
        /// </summary>
        public static bool NeedShow3GSupportMsg { get; set; }

        /// <summary>
        /// Never reset once set, so the out-of-memory warning appears at most once per process.
        /// </summary>
        private static bool IsOutOfMemWarningSend { get; set; }
    }
}
