namespace Prisarix.ASU.ProjectEditor.Shell;

/// Разделитель в строке панели ленты.
public sealed class BarSeparator
{
}
