/*
 * Handler for document events that carry CancelEventArgs, whose Cancel flag a subscriber can set.
 */
using System.ComponentModel;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Events;

public delegate void AnyFileDocumentHandler(IDocument doc, CancelEventArgs args);
