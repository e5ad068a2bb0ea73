using Prisarix.ObjectLib.ASU.Db.Signals;

namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

/// <summary>
/// The text a node template gives one of its signals.
/// </summary>
/// <param name="Connection">The signal.</param>
/// <param name="Text">Its text.</param>
public sealed record TemplateSignalText(AsuTemplateConnection Connection, AsuSignalText Text);
