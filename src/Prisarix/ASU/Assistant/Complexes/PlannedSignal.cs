using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ASU.Assistant.Complexes;

/// <summary>
/// A new signal of a <see cref="PlannedUnit">unit</see> being laid out, with its <see cref="Label">label</see> and
/// <see cref="Text">text</see>.
/// </summary>
/// <param name="Unit">The unit the signal belongs to.</param>
/// <param name="Label">The signal label, telling a signal from the other.</param>
/// <param name="Text">The signal's text.</param>
internal readonly record struct PlannedSignal(PlannedUnit Unit, string Label, AsuSignalText Text);
