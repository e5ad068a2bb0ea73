/*
 * Result record pairing a Returned count with a Preview flag.
 */
namespace Prisarix.ASU.Bridge.Contract.Tools;

public sealed record DisconnectResult(int Returned, bool Preview);
