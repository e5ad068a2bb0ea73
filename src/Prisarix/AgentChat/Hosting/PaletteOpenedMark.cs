/*
 * Records a one-time flag per product as the presence of an empty file under the data folder.
 */
using System;
using System.IO;

namespace Prisarix.AgentChat.Hosting;

internal sealed class PaletteOpenedMark
{
	private readonly string _folder;
	private readonly string _path;

	public PaletteOpenedMark(string dataFolder, string productId)
	{
		Guard.ThrowIf.Argument.IsNull(dataFolder);
		Guard.ThrowIf.Argument.IsNull(productId);

		// Example: data folder "D" and product "p" give "D/p/palette-opened", with the platform
		// separator.
		_folder = Path.Combine(dataFolder, productId);
		_path = Path.Combine(_folder, "palette-opened");
	}

	public bool IsSet => File.Exists(_path);

	/// <summary>
	/// Creates the folder first; on an IO or access error the mark stays unset and IsSet keeps
	/// returning false.
	/// </summary>
	public void Set()
	{
		try
		{
			Directory.CreateDirectory(_folder);
			File.WriteAllText(_path, string.Empty);
		}
		catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
		{
		}
	}
}
