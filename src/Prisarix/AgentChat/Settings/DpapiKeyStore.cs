using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Prisarix.AgentChat.Models;

namespace Prisarix.AgentChat.Settings;

/// <summary>
/// Keeps the providers' secret keys in a folder, one file a provider, each encrypted for the
/// current Windows user with the Data Protection API.
/// </summary>
internal sealed class DpapiKeyStore : IApiKeySource
{
    /// <summary>The extension of a key file; the file name is the provider id, which is a valid file name.</summary>
    private const string KeyExtension = ".key";

    /// <summary>Ties the encrypted keys to this use, so another program's data with the same user never decrypts as a key.</summary>
    private static readonly byte[] Entropy = Encoding.UTF8.GetBytes("Prisarix.AgentChat.ProviderKey");

    private readonly string _folder;

    /// <summary>
    /// Initializes a new instance of the <see cref="DpapiKeyStore"/> class.
    /// </summary>
    /// <param name="folder">The folder of the key files; made on the first save.</param>
    public DpapiKeyStore(string folder)
    {
        Guard.ThrowIf.Argument.IsNull(folder);

        _folder = folder;
    }

    /// <summary>
    /// Gives the key of the provider, or <c>null</c> when none is saved or the saved one cannot be
    /// decrypted (another user's or another machine's file).
    /// </summary>
    /// <param name="providerId">The id of the provider.</param>
    public string? GetKey(string providerId)
    {
        var path = PathOf(providerId);
        if (!File.Exists(path))
        {
            return null;
        }

        try
        {
            var plain = ProtectedData.Unprotect(File.ReadAllBytes(path), Entropy, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(plain);
        }
        catch (CryptographicException)
        {
            return null;
        }
        catch (IOException)
        {
            return null;
        }
    }

    /// <summary>
    /// Tells whether a key of the provider can be read.
    /// </summary>
    /// <param name="providerId">The id of the provider.</param>
    public bool HasKey(string providerId) => GetKey(providerId) is not null;

    /// <summary>
    /// Saves the key of the provider in place of any earlier one.
    /// </summary>
    /// <param name="providerId">The id of the provider.</param>
    /// <param name="key">The secret key.</param>
    public void Save(string providerId, string key)
    {
        Guard.ThrowIf.Argument.IsNull(key);

        var path = PathOf(providerId);
        Directory.CreateDirectory(_folder);
        var secret = ProtectedData.Protect(Encoding.UTF8.GetBytes(key), Entropy, DataProtectionScope.CurrentUser);

        // Written beside the old file and moved over it, so a failed write never leaves half a key.
        var temporary = path + ".tmp";
        File.WriteAllBytes(temporary, secret);
        if (File.Exists(path))
        {
            File.Replace(temporary, path, null);
        }
        else
        {
            File.Move(temporary, path);
        }
    }

    /// <summary>
    /// Deletes the key of the provider; nothing happens when there is none.
    /// </summary>
    /// <param name="providerId">The id of the provider.</param>
    public void Delete(string providerId)
    {
        var path = PathOf(providerId);
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    private string PathOf(string providerId)
    {
        Guard.ThrowIf.Argument.IsNull(providerId);
        ProviderSettings.ThrowIfInvalidId(providerId, nameof(providerId));

        return Path.Combine(_folder, providerId + KeyExtension);
    }
}
