/*
 * Renders each DataGrid cell through the property grid's editor machinery instead of a plain text
 * element. For every cell it wraps the row item in a type descriptor whose owner lookup returns
 * that item. It also wraps the column's PropertyDescriptor in a forwarding descriptor, and loads
 * both into a fresh PropertyViewModel built from the column's EditorManager. The editor the view
 * model creates becomes the cell content, with the view model as its DataContext, so the editor's
 * bindings resolve against it. Display and editing go through the same path. The forwarding
 * descriptor only changes how editors are chosen from attributes.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prisarix.Reflection;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Studio.WPF.DataGridObjects
{
    internal sealed class CustomDataGridColumn: DataGridTextColumn
    {
        /// <summary>
        /// Descriptor of the row property shown in this column; handed to every cell's view model.
        /// </summary>
        private PropertyDescriptor PropDesc { get; }

        public EditorManager EditorManager { get; }

        public CustomDataGridColumn(PropertyDescriptor propDesc, EditorManager editorManager)
        {
            PropDesc = propDesc;
            EditorManager = editorManager;
        }

        /// <summary>
        /// PropDesc stays null with this constructor.
        /// </summary>
        public CustomDataGridColumn(EditorManager editorManager)
        {
            EditorManager = editorManager;
        }

        /// <summary>
        /// Reports one fixed object as the owner of any property, so PropertyViewModel.Instance
        /// resolves to the row item of the cell being generated.
        /// </summary>
        private sealed class CustomTypeDesc: CustomTypeDescriptor
        {
            private object Obj { get; }

            public CustomTypeDesc(object obj)
            {
                Obj = obj;
            }

            public override Object GetPropertyOwner(PropertyDescriptor pd)
            {
                return Obj;
            }
        }
        /// <summary>
        /// Forwards value access and metadata to the wrapped descriptor; only GetEditor has its own
        /// logic.
        /// </summary>
        private class CastomPropertyDescriptor: PropertyDescriptor
        {
            private PropertyDescriptor Pd { get; }

            public CastomPropertyDescriptor(PropertyDescriptor pd): base(pd)
            {
                Pd = pd;
            }

            public override bool CanResetValue(object component)
            {
                return Pd.CanResetValue(component);
            }

            public override object GetValue(object component)
            {
                return Pd.GetValue(component);
            }

            public override void ResetValue(object component)
            {
                Pd.ResetValue(component);
            }

            public override void SetValue(object component, object value)
            {
                Pd.SetValue(component, value);
            }

            public override bool ShouldSerializeValue(object component)
            {
                return Pd.ShouldSerializeValue(component);
            }

            public override Type ComponentType
            {
                get { return Pd.ComponentType; }
            }

            public override bool IsReadOnly
            {
                get { return Pd.IsReadOnly; }
            }

            public override Type PropertyType
            {
                get { return Pd.PropertyType; }
            }

            /// <summary>
            /// Returns null for read-only properties. Otherwise it scans attributes in order. An
            /// EditorAttribute whose base type name resolves to the requested base type, and whose
            /// editor type resolves, yields a new editor and ends the scan. A ColumnInfo attribute
            /// yields an editor but the scan goes on, so a later matching EditorAttribute or
            /// ColumnInfo replaces it.
            /// </summary>
            public override object GetEditor(Type editorBaseType)
            {
                if (IsReadOnly)
                {
                    return null;
                }
                object editor = null;
                var attributes = Attributes;
                for (var i = 0; i < attributes.Count; i++)
                {
                    if (attributes[i] is EditorAttribute curEditor)
                    {
                        var baseType = GetTypeFromName(curEditor.EditorBaseTypeName);
                        if (editorBaseType == baseType)
                        {
                            var propEditor = GetTypeFromName(curEditor.EditorTypeName);
                            if (propEditor != null)
                            {
                                editor = CreateInstance(propEditor);
                                break;
                            }
                        }
                    }
                    if (attributes[i] is ColumnInfo cur)
                    {
                        editor = CreateInstance(cur.Editor);
                    }
                }
                return editor;
            }
        }

        /// <summary>
        /// A new view model and editor are built for every generated cell; nothing is shared
        /// between cells.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var descriptorContext = new CustomTypeDesc(dataItem);
            var propViewModel = new PropertyViewModel(EditorManager);
            // False asks EditorManager not to reuse a cached editor, so each cell gets its own
            // element.
            propViewModel.Load(descriptorContext, new CastomPropertyDescriptor(PropDesc), false);
            var element = propViewModel.Editor;
            element.DataContext = propViewModel;
            return element;
        }

        /// <summary>
        /// Editing mode gets a freshly built element of the same kind rather than the displayed
        /// one.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
    }
}
