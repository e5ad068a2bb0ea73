namespace Prisarix.Studio.Core;

/// <summary>
/// Values come back typed by the Get method called; writing goes through Set with any object.
/// </summary>
public interface IConfig
{ // интерфейс конфига используется механизмом для конфигов любых классов
    IConfigSource ConfigSource { get; } // конфиг всегда является набором подконфигов

    string Name { get; } // конфиг имеет имя

    AliasText Alias { get; set; }

    // методы получения данных из конфига
    string Get(string key);
    string Get(string key, string defaultValue);
    string GetString(string key);
    string GetString(string key, string defaultValue);
    int GetInt(string key);
    int GetInt(string key, bool fromAlias);
    int GetInt(string key, int defaultValue);
    int GetInt(string key, int defaultValue, bool fromAlias);
    long GetLong(string key);
    long GetLong(string key, long defaultValue);
    bool GetBool(string key);
    bool GetBool(string key, bool defaultValue);
    float GetFloat(string key);
    float GetFloat(string key, float defaultValue);
    /// <summary>
    /// Lists the keys this config holds, for walking it without knowing them first.
    /// </summary>
    string[] GetKeys();

    /// <summary>
    /// Takes object, so converting to the stored form is up to the implementer.
    /// </summary>
    void Set(string key, object value);
}
