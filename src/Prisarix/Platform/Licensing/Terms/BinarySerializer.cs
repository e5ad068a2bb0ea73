/*
 * Converts objects to and from BinaryFormatter bytes, with every formatter using
 * PrisarixSerializationBinder. It wraps those bytes in base64 for string transport. Malformed
 * input comes back as null, but empty input and objects of the wrong type throw.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Prisarix.Common.Guard;
using Prisarix.Utils.IO;

namespace Prisarix.Platform.Licensing.Terms;

public sealed class BinarySerializer : IBinarySerializer
{
    public string? SerializeToString<T>(T obj) where T : class
    {
        var serialized = Serialize(obj);
        return Convert.ToBase64String(serialized);
    }

    public byte[] Serialize<T>(T obj) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
        using var memory = new MemoryStream();

        var formatter = new BinaryFormatter
        {
            Binder = new PrisarixSerializationBinder()
        };

        formatter.Serialize(memory, obj);

        return memory.GetBuffer();
    }

    public T? Deserialize<T>(byte[] value) where T : class
    {
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));
        // Empty input throws instead of returning null.
        if (value.Length == 0)
        {
            throw new ArgumentException("array length is 0", nameof(value));
        }

        using var stream = new MemoryStream(value);

        var formatter = new BinaryFormatter
        {
            Binder = new PrisarixSerializationBinder()
        };

        object? res;

        try
        {
            res = formatter.Deserialize(stream);
        }
        catch (SerializationException)
        {
            // Only SerializationException becomes null; other exceptions propagate.
            return null;
        }

        if (res is T tt)
        {
            return tt;
        }

        // Well-formed data of another type throws instead of returning null.
        throw new ApplicationException("Invalid Type!");
    }

    public T? DeserializeFromString<T>(string s) where T : class
    {
        // A null or empty string throws ArgumentNullException, while invalid base64 returns null.
        if (string.IsNullOrEmpty(s))
        {
            throw new ArgumentNullException(nameof(s));
        }

        byte[] serialized;
        try
        {
            serialized = Convert.FromBase64String(s);
        }
        catch (FormatException)
        {
            return null;
        }

        return Deserialize<T>(serialized);
    }
}
