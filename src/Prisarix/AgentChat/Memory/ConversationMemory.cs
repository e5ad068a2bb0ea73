using System.Collections.Generic;
using System.Linq;
using Prisarix.AgentChat.Conversations;

namespace Prisarix.AgentChat.Memory;

/// <summary>
/// The memory the conversation turns against: Product and Project, each with a file on disk and
/// an in-model copy that only moves at a summary boundary.
/// </summary>
internal sealed class ConversationMemory
{
   private bool _hasSnapshot;
   private SummaryEntry? _snapshotSummary;

   /// <summary>Initializes a new instance of the <see cref="ConversationMemory"/> class.</summary>
   /// <param name="product">Where <see cref="MemoryPart.Product"/> lives.</param>
   /// <param name="project">Where <see cref="MemoryPart.Project"/> lives.</param>
   public ConversationMemory(MemoryFile product, MemoryFile project)
   {
      Guard.ThrowIf.Argument.IsNull(product);
      Guard.ThrowIf.Argument.IsNull(project);

      Product = new MemoryPart(product);
      Project = new MemoryPart(project);
   }

   /// <summary>Gets the product part.</summary>
   public MemoryPart Product { get; }

   /// <summary>Gets the project part.</summary>
   public MemoryPart Project { get; }

   /// <summary>
   /// Takes a fresh model side snapshot for the conversation's current anchor.
   /// </summary>
   /// <param name="lastSummary">The conversation's most recent summary, the anchor the snapshot is valid for.</param>
   /// <param name="entriesAfterSummary">The journal entries written after that summary.</param>
   /// <remarks>
   /// Does nothing while the anchor stays the same.
   /// </remarks>
   public void RenewSnapshot(SummaryEntry lastSummary, IEnumerable<JournalEntry> entriesAfterSummary)
   {
      Guard.ThrowIf.Argument.IsNull(entriesAfterSummary);

      // Compared by reference: the same summary instance keeps the snapshot, while an equal but
      // distinct instance renews it.
      if (_hasSnapshot && ReferenceEquals(_snapshotSummary, lastSummary))
      {
         return;
      }

      // Any entry after the summary that changes instructions marks the snapshot as taken over
      // changed instructions.
      bool instructionsUnchanged = !entriesAfterSummary.Any(entry => entry.ChangesInstructions);
      Product.TakeSnapshot(instructionsUnchanged);
      Project.TakeSnapshot(instructionsUnchanged);
      _snapshotSummary = lastSummary;
      _hasSnapshot = true;
   }

   /// <summary>
   /// Remembers a fresh edit, a tool's change or a forgotten section, in the document the model holds.
   /// </summary>
   /// <param name="change">The edit to remember. Each part is remembered only if it actually changed.</param>
   public void Learn(DesignerChange change)
   {
      Guard.ThrowIf.Argument.IsNull(change);

      MemoryText? product = change.Product;
      if (product is not null)
      {
         Product.Learn(product);
      }

      MemoryText? project = change.Project;
      if (project is not null)
      {
         Project.Learn(project);
      }
   }

   /// <summary>
   /// Gets what already changed since the last renewal.
   /// </summary>
   /// <returns>The change per part, or <c>null</c> when there is nothing to say.</returns>
   public DesignerChange? FindChange()
   {
      MemoryText? product = Product.FindChange();
      MemoryText? project = Project.FindChange();
      // Null only when neither part changed, so callers can skip an empty update.
      return product is null && project is null ? null : new DesignerChange(product, project);
   }
}
