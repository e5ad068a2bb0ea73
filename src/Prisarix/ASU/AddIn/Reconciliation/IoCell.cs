/*
 * Pairs one signal-list column with its text value; equality compares both.
 */
namespace Prisarix.ASU.AddIn.Reconciliation;

public readonly record struct IoCell(IoColumn Column, string Value);
