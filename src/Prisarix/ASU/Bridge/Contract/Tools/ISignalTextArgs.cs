namespace Prisarix.ASU.Bridge.Contract.Tools;

//! Аргументы с текстами сигналов. Arguments that carry the texts of signals
public interface ISignalTextArgs
{
	/// <summary>
	/// Implemented by the argument records that carry the five texts of a signal, so they can be
	/// handled together.
	/// </summary>
	string SignalName { get; }

	string Lower { get; }

	string Upper { get; }

	string MeasureUnit { get; }

	string ConnectionScheme { get; }
}
