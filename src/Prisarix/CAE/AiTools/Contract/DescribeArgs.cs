/*
 * Optional reference or table to describe; each defaults to null when omitted.
 */
namespace Prisarix.CAE.AiTools.Contract;
public sealed record DescribeArgs(string? Ref = null, string? Table = null);
