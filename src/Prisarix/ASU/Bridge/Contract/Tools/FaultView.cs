namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>
/// A fault of the project: the group, the check and what is wrong.
/// </summary>
/// <param name="Group">The group the fault belongs to</param>
/// <param name="Check">The check that found it</param>
/// <param name="Message">What is wrong</param>
public sealed record FaultView(string Group, string Check, string Message);
