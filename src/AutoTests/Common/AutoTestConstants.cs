namespace AutoTests.Common;

public static class AutoTestConstants {

    /// <summary>
    /// Fixed absolute Windows path, shared by every run on the machine.
    /// </summary>
    public const string AutoTestContextFilePath = @"c:\ProgramData\Prisarix\AutoTestContext.json";
    
    public const string CollabSuffix = "_collab";
    public const string ConfiguredSuffix = "_configured";
    public const string ExportedSuffix = "_exported";
    public const string ControlSampleSuffix = "_controlsample";

    /// <summary>
    /// Format for date-time suffix in test run folder names (sortable, filesystem-safe).
    /// </summary>
    public const string SessionFolderTimestampFormat = @"yyyyMMdd-HHmmss";

}
