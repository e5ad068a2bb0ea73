namespace Prisarix.ASU.Bridge.Contract.Tools;

//! Состояния прокладки кабельной линии. States of the laying of a cable line
public static class CableRunStates
{
	/// <summary>
	/// Wire values describing how a cable line was laid; changing a value breaks the peer that
	/// reads it.
	/// </summary>
	public const string Routed = "routed";
	public const string NotPlaced = "not_placed";
	public const string NoTraces = "no_traces";
	public const string NotJoined = "not_joined";
	public const string NoPath = "no_path";
	public const string Estimated = "estimated";
	public const string ManualOnly = "manual_only";
	public const string NotCounted = "not_counted";
}
