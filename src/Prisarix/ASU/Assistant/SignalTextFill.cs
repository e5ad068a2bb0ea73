using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.CAE.AiBridge.Calls;
using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.Assistant;

/// <summary>
/// The signalling text that the signal tools ask for, in the shape one
/// <c>With*</c> takes: the shared name, the measuring range, the measuring
/// unit and the connection scheme; a left out item keeps its value.
/// </summary>
internal sealed class SignalTextFill
{
	private string? Name { get; init; }

	private string? Lower { get; init; }

	private string? Upper { get; init; }

	private string? MeasureUnit { get; init; }

	private string? ConnectionScheme { get; init; }

	/// <summary>
	/// True when the tool asked for no change, so that Apply would leave the text as it is.
	/// </summary>
	public bool IsEmpty =>
		Name == null && Lower == null && Upper == null && MeasureUnit == null && ConnectionScheme == null;

	/// <summary>
	/// The text the tool was asked for.
	/// </summary>
	public static SignalTextFill Of(ISignalTextArgs args)
	{
		Guard.ThrowIf.Argument.IsNull(args);

		// Each item goes through ToolArgs.Optional. A null item means "keep the current value".
		return new()
		{
			Name = ToolArgs.Optional(args.SignalName),
			Lower = ToolArgs.Optional(args.Lower),
			Upper = ToolArgs.Optional(args.Upper),
			MeasureUnit = ToolArgs.Optional(args.MeasureUnit),
			ConnectionScheme = ToolArgs.Optional(args.ConnectionScheme),
		};
	}

	/// <summary>
	/// <paramref name="text"/> with this text applied.
	/// </summary>
	public AsuSignalText Apply(AsuSignalText text)
	{
		Guard.ThrowIf.Argument.IsNull(text);

		// Lower, upper and unit go together into the measuring range. The name and the connection
		// scheme are applied beside that range.
		return text.With(Name, text.Range.With(Lower, Upper, MeasureUnit), ConnectionScheme);
	}
}
