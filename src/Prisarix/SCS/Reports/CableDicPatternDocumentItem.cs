/*
 * Pattern document items for the three cable dictionary reports. The abstract base fixes the page
 * format and per-page counts. It resolves template files inside the folder that holds a config
 * path. Each subclass supplies that path from the static ConfigPath of its own report class, so
 * templates follow whatever path was assigned there.
 */
using Prisarix.Studio.Reflection;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using System.IO;

namespace Prisarix.SCS.Reports
{
  [ItemSerializable]
  public class CableDicMainLinePatternDocumentItem : CableDicPatternDocumentItem
  {
    protected override string GetConfigPath()
    {
      return CabelDictMainLine.ConfigPath;
    }
  }

  [ItemSerializable]
  public class CableDicWpToCrossPatternDocumentItem : CableDicPatternDocumentItem
  {
    protected override string GetConfigPath()
    {
      return CabelDictWpToCross.ConfigPath;
    }
  }

  [ItemSerializable]
  public class CableDicWpToShellPatternDocumentItem : CableDicPatternDocumentItem
  {
    protected override string GetConfigPath()
    {
      return CabelDictWpToShell.ConfigPath;
    }
  }

  public abstract class CableDicPatternDocumentItem : CaeWordCadPatternDocumentItem
  {
    protected abstract string GetConfigPath();

    protected CableDicPatternDocumentItem()
    {
      PageFormat = "ISO_A3_(420.00_x_297.00_MM)";
      PerStartPage = 18;
      PerNextPage = 22;
    }

    public override string GetDocTemplateFullPath(string fName)
    {
      // Templates are looked up beside the config file: a config path of D:\cfg\main.xml and fName
      // t.docx give D:\cfg\t.docx. A relative directory is made absolute against the current
      // directory. If ConfigPath was never set, GetDirectoryName yields null and GetFullPath
      // throws.
      var structDir = Path.GetDirectoryName(GetConfigPath());
      return PathCombiner.Combine(Path.GetFullPath(structDir), fName);
    }
  }
}
