namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Одно назначение сигнала в агрегированном взгляде на комплекс.</summary>
public sealed record ComplexSignalView(
    string Unit,
    string Connection,
    string Naming,
    string Range,
    string ConnectionScheme,
    string Port);
