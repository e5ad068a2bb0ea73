namespace Prisarix.ASU.Core.ProjectModel.Marking
{
	public sealed partial class MarkingMasks
	{
		/// <summary>
		/// Whether the rows of <paramref name="category"/> are marked by their mask automatically; only the stored
		/// categories the project marks by hand are not.
		/// </summary>
		public bool IsAutomatic(MarkingCategory category)
		{
			Guard.ThrowIf.Argument.IsNull(category, nameof(category));

			return !_byHand.Contains(category);
		}
	}
}
