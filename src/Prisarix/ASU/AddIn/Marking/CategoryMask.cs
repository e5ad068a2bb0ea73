namespace Prisarix.ASU.AddIn.Marking;

/// <summary>
/// Маска одной категории маркировки и признак автоматической маркировки.
/// </summary>
public readonly record struct CategoryMask(string Mask, bool IsAutomatic);
