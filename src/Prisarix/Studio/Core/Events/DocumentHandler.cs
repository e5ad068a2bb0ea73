/*
 * Handler signature for document events that receives the affected document.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Events;

public delegate void DocumentHandler(IDocument doc);
