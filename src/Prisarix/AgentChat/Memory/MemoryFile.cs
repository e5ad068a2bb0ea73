using System;
using System.IO;
using System.Text;
using Prisarix.AgentChat.Attachments;

namespace Prisarix.AgentChat.Memory;

/// <summary>Reads and saves the text in a memory file.</summary>
/// <remarks>
/// The file is plain text, read through <see cref="TextDecoder"/> and saved as UTF-8. The tools never see these bytes:
/// <see cref="MemoryText.Remember"/> and <see cref="MemoryText.Without"/> receive decoded text, and the encoding of
/// the file belongs to this class alone.
/// </remarks>
internal sealed class MemoryFile
{
    /// <summary>The file is saved WITHOUT a byte order mark.</summary>
    private static readonly Encoding Utf8WithoutBom = new UTF8Encoding(false);

    /// <summary>The path of the file.</summary>
    public string Path { get; }

    /// <summary>Creates a file with a path.</summary>
    public MemoryFile(string path)
    {
        Guard.ThrowIf.Argument.IsNull(path);
        Path = path;
    }

    /// <summary>Reads the text in <see cref="Path"/> - an empty memory when the file does not exist.</summary>
    public MemoryText Read()
    {
        // A missing file is an empty memory rather than an error, so a first turn needs no file on
        // disk.
        if (!File.Exists(Path)) return MemoryText.Empty;
        // Sharing ReadWrite and Delete lets a reader open the file while another writer or a
        // rename in Write holds it.
        using var stream = new FileStream(Path, FileMode.Open, FileAccess.Read,
            FileShare.ReadWrite | FileShare.Delete);
        using var buffer = new MemoryStream();
        stream.CopyTo(buffer);
        // The raw bytes go to TextDecoder, so a file edited by hand in another encoding still
        // reads as text.
        return new MemoryText(TextDecoder.Decode(buffer.ToArray()));
    }

    /// <summary>Saves <paramref name="text"/> into <see cref="Path"/>.</summary>
    /// <remarks>
    /// The file is written beside the final path and renamed over it only when the whole write succeeded, so the
    /// real file is never left half written.
    /// </remarks>
    public void Write(MemoryText text)
    {
        Guard.ThrowIf.Argument.IsNull(text);
        // Creates the missing folder; a path with no directory part yields null and skips this
        // step.
        new FileInfo(Path).Directory?.Create();
        // A fresh name per write keeps two concurrent saves from sharing one temporary file.
        var temporary = $"{Path}.{Guid.NewGuid():N}.tmp";
        try
        {
            File.WriteAllText(temporary, text.Text, Utf8WithoutBom);
            // The final path only ever sees a complete file, because overwrite replaces it in one
            // rename.
            File.Move(temporary, Path, overwrite: true);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            // Removes the leftover temporary file and then rethrows the original error; other
            // exception types leave it in place.
            File.Delete(temporary);
            throw;
        }
    }
}
