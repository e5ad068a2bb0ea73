/*
 * Writes primitives into a JSON array and reads them back in order. Values passed to the Serialize
 * methods are buffered and turned into one array by GetJson. The string constructor parses such an
 * array, and each Deserialize call takes the next element, so reads must follow the write order
 * and types: SerializeInt(5) then SerializeString("a") gives [5,"a"], read by DeserializeInt then
 * DeserializeString.
 */
using Eldeza.DataStream;
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Eldeza.Cds.Core.Tools;

/// <summary>
/// A primitive serializer that uses System.Text.Json to store and retrieve data.
/// </summary>
public class JsonPrimitiveSerializer : IPrimitiveSerializer
{
    /// <summary>
    /// Values are boxed in write order and serialized as the elements of a single JSON array.
    /// </summary>
    private readonly List<object> _writeBuffer = new();
    /// <summary>
    /// Stays null in the parameterless, write-only constructor, so any Deserialize call on such an
    /// instance throws.
    /// </summary>
    private JsonElement[]? _readBuffer;
    private int _readIndex;

    public JsonPrimitiveSerializer()
    {
    }

    public JsonPrimitiveSerializer(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            _readBuffer = Array.Empty<JsonElement>();
        }
        else
        {
            // JSON "null" becomes an empty buffer, while JSON that is not an array makes the
            // deserializer throw.
            _readBuffer = JsonSerializer.Deserialize<JsonElement[]>(json) 
                          ?? Array.Empty<JsonElement>();
        }
        _readIndex = 0;
    }

    public string GetJson()
    {
        return JsonSerializer.Serialize(_writeBuffer);
    }

    // --- Serialization (To JSON) ---

    public void SerializeBool(bool value) => _writeBuffer.Add(value);
    public void SerializeInt(int value) => _writeBuffer.Add(value);
    public void SerializeUInt(uint value) => _writeBuffer.Add(value);
    public void SerializeLong(long value) => _writeBuffer.Add(value);
    public void SerializeString(string value) => _writeBuffer.Add(value);
    public void SerializeGuid(Guid value) => _writeBuffer.Add(value);

    // --- Deserialization (From JSON) ---

    public bool DeserializeBool() => GetNextElement().GetBoolean();
    public int DeserializeInt() => GetNextElement().GetInt32();
    public uint DeserializeUInt() => GetNextElement().GetUInt32();
    public long DeserializeLong() => GetNextElement().GetInt64();
    /// <summary>
    /// A JSON null element is read as an empty string.
    /// </summary>
    public string DeserializeString() => GetNextElement().GetString() ?? string.Empty;
    public Guid DeserializeGuid() => GetNextElement().GetGuid();

    /// <summary>
    /// Returns the next element and moves the cursor forward, and throws once the elements are used
    /// up.
    /// </summary>
    private JsonElement GetNextElement()
    {
        if (_readBuffer == null || _readIndex >= _readBuffer.Length)
        {
            throw new InvalidOperationException("No more elements to deserialize from the provided JSON string.");
        }

        return _readBuffer[_readIndex++];
    }
}
