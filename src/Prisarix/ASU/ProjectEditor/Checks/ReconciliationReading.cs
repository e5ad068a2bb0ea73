namespace Prisarix.ASU.ProjectEditor.Checks
{
	/// <summary>
	/// The outcome of reading a table: a reconciliation, or the problem why none could be made.
	/// </summary>
	public sealed class ReconciliationReading
	{
		/// <summary>
		/// The private constructor keeps the two outcomes to Read and Failed, so exactly one of a
		/// reconciliation or a problem is set.
		/// </summary>
		private ReconciliationReading(IProjectReconciliation? reconciliation, string problem)
		{
			Reconciliation = reconciliation;
			Problem = problem;
		}

		/// <summary>The reconciliation read, <see langword="null"/> when none could be made.</summary>
		public IProjectReconciliation? Reconciliation { get; }

		/// <summary>
		/// The problem with the file, empty while a reconciliation was read.
		/// </summary>
		public string Problem { get; }

		public static ReconciliationReading Read(IProjectReconciliation reconciliation)
		{
			Guard.ThrowIf.Argument.IsNull(reconciliation);

			// A successful read carries an empty problem, never null.
			return new ReconciliationReading (reconciliation, string.Empty);
		}

		public static ReconciliationReading Failed(string problem)
		{
			Guard.ThrowIf.Argument.IsNull(problem);

			return new ReconciliationReading (null, problem);
		}
	}
}
