/*
 * Opens a modal graph editor for a single object and returns the edited graph as XML text. Select
 * gets the object's GraphItem from TGraphProvider and shows it in a GraphEditorControl on the
 * dialog stack. It then serializes that same GraphItem instance with ItemSerializer into a string.
 */
using Prisarix.Common;
using System.Text;
using System.Windows;
using System.Xml;
using Prisarix.Kit.Editors;
using Prisarix.Platform.FormExtension;
using Prisarix.CAE.GraphEditor;
using Prisarix.Studio.Reflection;

namespace Prisarix.Studio.GraphEditor
{
  public class GraphPrpSelector<TObject, TGraphProvider> : ISelectObjectEditorSelector
    where TObject : class
    where TGraphProvider : class, IPropertyGraphProvider<TObject>, new()
  {
    private readonly TObject _fireSprinkler;
    private readonly IDialogStack _dialogStack;
    private readonly TGraphProvider _graphProvider = new TGraphProvider();

    public GraphPrpSelector(TObject fireSprinkler, IDialogStack dialogStack)
    {
      Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
      Guard.ThrowIf.Argument.IsNull(fireSprinkler, nameof(fireSprinkler));
      _fireSprinkler = fireSprinkler;
      _dialogStack = dialogStack;
    }

    public object Select()
    {
      GraphItem graph = _graphProvider.GetGraph(_fireSprinkler);
      GraphEditorControl control = new GraphEditorControl();
      control.SetGraphItem(graph);
      ((Window) control).ShowDialogOnOwner(_dialogStack);
      // Serialization starts only after the modal dialog returns, and it runs however the dialog
      // was closed.
      StringBuilder stringBuilder = new StringBuilder();
      XmlWriter writer = XmlWriter.Create(stringBuilder);
      new ItemSerializer().Save(writer, graph);
      // Closing the writer flushes buffered XML into the StringBuilder; reading it first could
      // yield incomplete text.
      writer.Close();
      return stringBuilder.ToString();
    }
  }
}
