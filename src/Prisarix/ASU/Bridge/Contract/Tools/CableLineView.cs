namespace Prisarix.ASU.Bridge.Contract.Tools;

using System.Collections.Immutable;

/// <summary>Одна кабельная линия со всеми её участками.</summary>
public sealed record CableLineView(
    string Line,
    string Title,
    string Journal,
    string Cable,
    ImmutableArray<CableRunView> Runs);
