/*
 * An item that holds a settable note pattern item it depends on.
 */
using Prisarix.Studio.NoteCore;

namespace Prisarix.CAE.NoteSettings;

public interface INotePatternDependentItem
{
	INotePatternItem NotePatternItem { get; set; }
}
