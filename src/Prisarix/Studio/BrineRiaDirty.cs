/*
 * Declares one read-only IsDirty flag for implementers to expose to callers.
 */
namespace Prisarix.Studio;

public interface BrineRiaDirty
{
    bool IsDirty { get; }
}
