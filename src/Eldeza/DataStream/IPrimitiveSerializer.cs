using System;

namespace Eldeza.DataStream;

/// <summary>
/// Writes primitive values to a stream in order and reads them back in the same order.
/// </summary>
public interface IPrimitiveSerializer
{
    void SerializeBool(bool value);
    void SerializeInt(int value);
    void SerializeUInt(uint value);
    void SerializeLong(long value);
    void SerializeString(string value);
    void SerializeGuid(Guid value);

    bool DeserializeBool();
    int DeserializeInt();
    uint DeserializeUInt();
    long DeserializeLong();
    string DeserializeString();
    Guid DeserializeGuid();
}
