/*
 * Maps property types to editor types and creates editors on request. The map is filled once, on
 * the first lookup, by scanning types in the current AppDomain that carry TypeEditorAttribute.
 * Each lookup returns a new editor instance. It returns null when the exact type is not registered
 * or when the editor is not a FrameworkElement. Base types and interfaces of the requested type
 * are not searched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.Extensions;

namespace Prisarix.Studio.WPF.PropertyGrid
{
    /// <summary>
    /// Менеджер кастомных редакторов на основе типа свойства
    /// </summary>
    public static class TypedEditorManager
    {
        /// <summary>
        /// Key is the marked type, value the editor type from its attribute.
        /// </summary>
        private static readonly Dictionary<Type, Type> TypedEditors = new Dictionary<Type, Type>();

        private static bool _editorsLoaded;

        /// <summary>
        /// Возвращает редактор по типу свойства
        /// </summary>
        /// <param name="type">Тип свойства</param>
        /// <returns>Редактор или null</returns>
        public static FrameworkElement GetEditorByType(Type type)
        {
            if (!_editorsLoaded)
            {
                LoadEditors();
            }
            // Exact key match only; an editor type without a public parameterless constructor
            // makes Activator throw.
            return TypedEditors.TryGetValue(type, out var attr) ? Activator.CreateInstance(attr) as FrameworkElement : null;
        }

        private static void LoadEditors()
        {
            try
            {
                var assemlies = AppDomain.CurrentDomain.LoadTypesWithAttribute(typeof(TypeEditorAttribute));
                // Distinct keeps a type listed twice from reaching Add, which would throw on a
                // duplicate key.
                foreach (var assembly in assemlies.Distinct())
                {
                    // The inherit flag is true, so an attribute declared on a base class also
                    // counts.
                    var editor = (assembly.GetCustomAttributes(typeof(TypeEditorAttribute), true).First() as TypeEditorAttribute)?.EditorType;
                    // ReSharper disable once ComparingReferencesInefficiently
                    if (editor != null)
                    {
                        TypedEditors.Add(assembly, editor);
                    }
                }
            }
            finally
            {
                // Set even when the scan throws, so a failed scan is never retried and the map
                // keeps whatever was added.
                _editorsLoaded = true;
            }
        }
    }
}
