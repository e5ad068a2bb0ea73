/*
 * Holds one command's diagnostic measurements: object counts, memory before and after, managed and
 * unmanaged usage, timing and per-type counters, with derived values in megabytes. ToString
 * renders a fixed-width table row padded to the longest command name seen by any instance.
 * GetStringForLog renders either a start or an end record, depending on whether an after-value has
 * been recorded. CommandAverageDiagnosticInfo adds totals and extremes across repeated executions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using JetBrains.Annotations;

namespace Prisarix.Utils
{
  [PublicAPI]
  public class CommandDiagnosticInfo
  {
    /// <summary>
    /// Shared by every instance and only ever grows, so rows line up across all commands created so
    /// far.
    /// </summary>
    private static int _maxCommandName;
    private string _commandName = string.Empty;

    public Dictionary<Type, CustomTypeRefCounter> CustomTypeRefCounters { get; } =
      new Dictionary<Type, CustomTypeRefCounter>();

    public CommandDiagnosticInfo(string commandName)
    {
      CommandName = commandName;
    }

    public class CustomTypeRefCounter
    {
      public int Before { get; set; }
      public int After { get; set; }
      /// <summary>
      /// Net change of the counter across the command: Before 10 and After 14 gives 4.
      /// </summary>
      public int Used => After - Before;
    }

    public string CommandName
    {
      get => _commandName;
      // Private, so the longest-name length is updated on every assignment; a null name would
      // throw here on Length.
      private set
      {
        _commandName = value;
        if (_maxCommandName < _commandName.Length)
        {
          _maxCommandName = _commandName.Length;
        }
      }
    }

    public enum CustomTypeRefValType
    {
      BEFORE,
      AFTER,

      // The diagnostics form's names for the two counts it shows beside each type: the count
      // before the command and the count after it.
      MeanPerformance = BEFORE,
      MaxPerformance = AFTER
    }

		/// <summary>
		/// Количество созданный объектов. 
		/// </summary>
		public int WoObjectCreated { get; internal set; }

		/// <summary>
		/// Количество удаленных объектов.
		/// </summary>
		public int WoObjectDeleted { get; internal set; }

		/// <summary>
		/// Количество созданных объектов.
		/// </summary>
		public int DoObjectCreated { get; internal set; }

		/// <summary>
		/// Количество удаленных объектов.
		/// </summary>
		public int DoObjectDeleted { get; internal set; }

    public double MemoryUsedBefore { get; internal set; }

    /// <summary>
    /// Bytes to megabytes rounded to two places: 3,670,016 bytes gives 3.5.
    /// </summary>
    public double MemoryUsedBeforePrp => Math.Round(MemoryUsedBefore / 1024 / 1024, 2);

    public double MemoryUsedAfter { get; internal set; }

    public double MemoryUsedAfterPrp => Math.Round(MemoryUsedAfter / 1024 / 1024, 2);

    public double MemoryUsed => MemoryUsedAfter - MemoryUsedBefore;

    public double ManagedMemoryUsed { get; set; }

    public double ManagedMemoryUsedPrp => Math.Round(ManagedMemoryUsed / 1024 / 1024, 2);

    public double UnManagedMemoryUsed { get; set; }

    public double UnManagedMemoryUsedPrp => Math.Round(UnManagedMemoryUsed / 1024 / 1024, 2);

    public double MemoryUsedPrp => Math.Round(MemoryUsed / 1024 / 1024, 2);

    public DateTime StartTime { get; set; }

    public DateTime EndTime { get; set; }

    public override string ToString()
    {
      // Pads the name to the longest one recorded so far, so the width-7 columns that follow stay
      // aligned.
      var strCurrent = CommandName + new string(' ', _maxCommandName - CommandName.Length);
      var retStr = $"{strCurrent} {WoObjectCreated,7} {WoObjectDeleted,7} {DoObjectCreated,7} {DoObjectDeleted,7} {MemoryUsedBeforePrp,7} {MemoryUsedAfterPrp,7} {MemoryUsedPrp,7} {ManagedMemoryUsedPrp,7} {UnManagedMemoryUsedPrp,7}";
      foreach (var keyValuePair in CustomTypeRefCounters)
      {
        retStr += $" [{keyValuePair.Key.Name}:{keyValuePair.Value.Used}]";
      }
      return retStr;
    }

    /// <summary>
    /// Доступ к изменениям в CustomTypeRefCounters
    /// </summary>
    /// <param name="clName">Полное имя класса (включая namespaces)</param>
    /// <param name="par">"BEFORE" или "AFTER"</param>
    /// <returns></returns>
    public int this[string clName, string par]
    {
      get
      {
        CustomTypeRefCounter val = null;
        foreach (var keyVal in CustomTypeRefCounters)
        {
          // Matches by full type name and returns 0 when no counter exists for that name.
          if (keyVal.Key.FullName == clName)
          {
            val = keyVal.Value;
            break;
          }
        }
        if (val == null)
        {
          return 0;
        }
        // Parsing is case-sensitive and also accepts alias names and numbers. "MaxPerformance"
        // reads After and "0" reads Before, while a number outside the enum such as "7" falls to
        // the default branch and reads After; unparsable text returns 0.
        if (Enum.TryParse<CustomTypeRefValType>(par, out var enPar))
        {
          switch (enPar)
          {
            case CustomTypeRefValType.BEFORE:
              return val.Before;
            case CustomTypeRefValType.AFTER:
            default:
              return val.After;
          }
        }

        return 0;
      }
    }

    public string GetStringForLog()
    {
      // Fixed separators keep the log text independent of the current culture's decimal and date
      // separators.
      var nf = new NumberFormatInfo();
      var dtf = new DateTimeFormatInfo();
      nf.NumberDecimalSeparator = ",";
      dtf.DateSeparator = ".";
      dtf.TimeSeparator = ":";
      // An after-value of essentially zero means the command has not ended, so only the start
      // record is written; any non-zero value selects the end record.
      if (Math.Abs(MemoryUsedAfter) < 0.00001)
      {
        return $"StartCommandName:{CommandName}{Environment.NewLine}StartTime:{StartTime.ToString(dtf)}{Environment.NewLine}MemoryUsedBefore:{MemoryUsedBeforePrp.ToString(nf)}";
      }
      return $"EndCommandName:{CommandName}{Environment.NewLine}EndTime:{EndTime.ToString(dtf)}{Environment.NewLine}MemoryUsedAfter:{MemoryUsedAfterPrp.ToString(nf)}{Environment.NewLine}ManagedMemoryUsed:{ManagedMemoryUsedPrp.ToString(nf)}{Environment.NewLine}UnManagedMemoryUsed:{UnManagedMemoryUsedPrp.ToString(nf)}";
    }
  }

  /// <summary>
  /// Aggregates repeated runs of one command; callers fill the totals and ExecuteCount, and the
  /// averages divide by it.
  /// </summary>
  [PublicAPI]
  public class CommandAverageDiagnosticInfo : CommandDiagnosticInfo
  {
    public CommandAverageDiagnosticInfo(string commandName) : base(commandName)
    {
    }

    public double MinMemoryUsed { get; set; }

    public double MaxMemoryUsed { get; set; }

    public double TotalMemoryUsed { get; set; }

    public int ExecuteCount { get; set; }

    public double MaxMemoryUsedPrp => Math.Round(MaxMemoryUsed / 1024 / 1024, 2);

    public double MinMemoryUsedPrp => Math.Round(MinMemoryUsed / 1024 / 1024, 2);

    public double TotalMemoryUsedPrp => Math.Round(TotalMemoryUsed / 1024 / 1024, 2);

    /// <summary>
    /// средний расход памяти в Мб
    /// </summary>
    public double AverageMemoryUsedPrp => Math.Round(TotalMemoryUsed / ExecuteCount / 1024 / 1024, 2);

    public double AverageManagedMemoryUsedPrp => Math.Round(ManagedMemoryUsed / ExecuteCount / 1024 / 1024, 2);

    public double AverageUnManagedMemoryUsedPrp => Math.Round(UnManagedMemoryUsed / ExecuteCount / 1024 / 1024, 2);
  }
}
