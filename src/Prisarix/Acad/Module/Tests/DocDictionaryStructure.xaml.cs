/*
 * Shows the names of dictionary objects from the bank collection service as a tree in a window.
 * ShowDocDictionaryStructure asks for the entries under a null id, adds each as a child of a fixed
 * root, and for those top entries fetches their children once. The window then adds that root to
 * its tree control and expands the first level.
 */
using System.CodeDom.Compiler;
using System.Windows;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Acad.Module.Tests
{
    /// <summary>
    /// Логика взаимодействия для DocDictionaryStructure.xaml
    /// </summary>
    public partial class DocDictionaryStructure : Window
    {
        public DocDictionaryStructure()
        {
            InitializeComponent();
        }

        public DocDictionaryStructure(ItemComposite root)
        {
            InitializeComponent();
            _treeControl.AddRoot(root);
            // Only level 0 is expanded, so the top entries are visible and their children stay
            // collapsed.
            _treeControl.ExpandLevel(0);
        }
    }

    [Component]
    public sealed class ShowDocDictionaryStructure : IShowDocDictionaryStructure
    {
        private readonly IWoBankCollection _bankCollectionService;

        public ShowDocDictionaryStructure(IWoBankCollection bankCollectionService)
        {
            _bankCollectionService = bankCollectionService;
        }

        public void Show()
        {
            var root = new DictObjectRecord { Text = "Dictionaries" };
            Build(root, ObjectId.Null);
            var docDictStruct = new DocDictionaryStructure(root);
            docDictStruct.Show();
        }

        private void Build(IItemComposite root, ObjectId dictId)
        {
            _bankCollectionService.GetDictionaryObjects(dictId, out ObjectId[] objIds, out string[] names);
            // If the id and name arrays differ in length, the node is left without children.
            if (objIds.Length != names.Length) return;
            for (var i = 0; i < names.Length; i++)
            {
                var name = names[i];
                var child = new DictObjectRecord
                {
                    Text = name
                };
                root.Children.Add(child);
                // Recursion happens only from the null id, so the tree is at most two levels deep:
                // top entries and their direct children.
                if (dictId.IsNull)
                {
                    Build(child, objIds[i]);
                }
            }
        }
    }
}
