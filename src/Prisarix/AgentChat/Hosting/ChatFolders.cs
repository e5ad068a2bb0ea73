/*
 * Holds the six paths the chat uses. ForCurrentUser derives them from the assembly's folder, the
 * user's roaming and local application data, the temp folder, and a caller-given log folder.
 * Nothing is created on disk here.
 */
using System;
using System.IO;

namespace Prisarix.AgentChat.Hosting;

internal sealed record ChatFolders
{
	/// <summary>
	/// Every path must be non-null; none is checked for existence or form.
	/// </summary>
	public ChatFolders(
		string shippedFile,
		string userFolder,
		string keyFolder,
		string dataFolder,
		string logFile,
		string imageFolder)
	{
		Guard.ThrowIf.Argument.IsNull(shippedFile);
		Guard.ThrowIf.Argument.IsNull(userFolder);
		Guard.ThrowIf.Argument.IsNull(keyFolder);
		Guard.ThrowIf.Argument.IsNull(dataFolder);
		Guard.ThrowIf.Argument.IsNull(logFile);
		Guard.ThrowIf.Argument.IsNull(imageFolder);

		ShippedFile = shippedFile;
		UserFolder = userFolder;
		KeyFolder = keyFolder;
		DataFolder = dataFolder;
		LogFile = logFile;
		ImageFolder = imageFolder;
	}

	public string ShippedFile { get; }
	public string UserFolder { get; }
	public string KeyFolder { get; }
	public string DataFolder { get; }
	public string LogFile { get; }
	public string ImageFolder { get; }

	public static ChatFolders ForCurrentUser(string logFolder)
	{
		Guard.ThrowIf.Argument.IsNull(logFolder);
		// Rejected up front so the log path never depends on the working directory.
		// net48 has no Path.IsPathFullyQualified: a full path starts with a drive and its separator, or is a UNC path;
		// where '/' is the separator (Unix), it starts with '/'.
		if (!(logFolder.StartsWith(@"\\", StringComparison.Ordinal)
			|| (logFolder.Length >= 3 && char.IsLetter(logFolder[0]) && logFolder[1] == ':' && (logFolder[2] == '\\' || logFolder[2] == '/'))
			|| (Path.DirectorySeparatorChar == '/' && logFolder.StartsWith("/", StringComparison.Ordinal))))
		{
			// Example: "C:\logs", "\\server\share" and, where '/' is the separator, "/var/log"
			// pass. "C:logs", "logs" and "..\logs" all reach this throw.
			throw new ArgumentException($"The log folder '{logFolder}' must be a full path.", nameof(logFolder));
		}

		// Location is empty for an assembly loaded from bytes, so the folder comes back empty and
		// the next check throws.
		string? folder = Path.GetDirectoryName(typeof(ChatFolders).Assembly.Location);
		if (string.IsNullOrEmpty(folder))
		{
			throw new InvalidOperationException("The folder of the chat assemblies is unknown.");
		}

		// Roaming data holds the user folder and its keys subfolder; local data becomes the data
		// folder.
		var roaming = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Prisarix", "AgentChat");
		var local = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Prisarix", "AgentChat");

		// The shipped file sits beside the assembly, and images go under the temp folder.
		return new(
			Path.Combine(folder, "Prisarix.AgentChat.json"),
			roaming,
			Path.Combine(roaming, "keys"),
			local,
			Path.Combine(logFolder, "AgentChat.log"),
			Path.Combine(Path.GetTempPath(), "Prisarix", "AgentChat", "images"));
	}
}
