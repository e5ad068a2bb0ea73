/*
 * Saves and restores a window's layout in an XML file rooted at SaveFormPosition. It covers the
 * window state, position and size when the whole form is the target, values of properties marked
 * with SaveUserSettingAttribute anywhere in the visual tree, the row or column sizes beside each
 * saved SaveGridSplitter, and property grid first-column widths. Save walks the target element and
 * writes these sections. Load reads them by XPath and walks the same tree, matching settings by
 * element type and Name, splitters by InstId and property grids by Name. Both methods share
 * per-call state in two fields, and any exception ends either call without being rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using Prisarix.Extensions;
using Prisarix.Platform.Wrapper;
using Prisarix.Studio.WPF.SaveFormPosition;
using Prisarix.Utils;
using Prisarix.Studio.Core;

namespace Prisarix.Wpf
{
    /// <summary>
    /// Only the first settings item is used, and only when it is a SaveFormPositionControl;
    /// recordType is never read.
    /// </summary>
    public sealed class SaveFormPositionSerializer : ISettingsSerializer
    {
        /// <summary>
        /// The control driving the current Save or Load, set after the input checks and cleared in
        /// finally; ProcessSavePanel and ProcessPanelLoad compare against it to stop at panels
        /// owned by another SaveFormPositionControl.
        /// </summary>
        private SaveFormPositionControl _saveFormPosition;

        /// <summary>
        /// Сохранить разметку окна. non-IE11.1.3.1.1
        /// </summary>
        /// <param name="path"></param>
        /// <param name="settings"></param>
        /// <param name="recordType"></param> 
        public void Save(string path, List<ISettingItem> settings, Type recordType)
        {
            // Runs before the try, so the count is reset even when the call returns early.
            SaveGridSplitter.ResetCreatedCount();
            try
            {
                // Returning here, before the writer is created, leaves any existing file at path
                // untouched; the same holds for the two checks below.
                if (settings == null || settings.Count == 0) return;

                //Если текущему пользователю не выдали настроек
                if (string.IsNullOrEmpty(CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings) ||
                    CwPlatform.ResolveNotNull<IDirectories>().LocalUserSettings == @"\\")
                    return;

                var saveFormControl = settings[0] as SaveFormPositionControl;
                if (saveFormControl == null)
                    return;

                _saveFormPosition = saveFormControl;
                var xmlWriterSettings = new XmlWriterSettings { Indent = true };
                using (var writer = XmlWriterWrapper.Create(path, xmlWriterSettings))
                {
                    Guard.ThrowIf.Variable.IsNull(writer, nameof(writer));

                    writer.WriteStartDocument();

                    writer.WriteStartElement("SaveFormPosition");

                    // Only the window position depends on SaveTarget; user settings and splitters
                    // are written for either target.
                    if (saveFormControl.SaveTarget == Target.WholeForm)
                    {
                        SaveForm(saveFormControl, writer);
                    }

                    SaveUserSettings(writer);

                    // Element order does not matter to Load, which looks each section up by XPath
                    // from the root.
                    writer.WriteStartElement("splitters");
                    ProcessSaveSplitters(saveFormControl.TargetElement, writer);
                    writer.WriteEndElement();

                    // WriteEndDocument also closes the still-open SaveFormPosition element.
                    writer.WriteEndDocument();
                }
            }
            catch (Exception)
            {
                
            }
            finally
            {
                // Cleared on every exit path, so no control reference is kept between calls.
                _saveFormPosition = null;
            }
        }

        /// <summary>
        /// The state is written as the WindowState name, e.g. "Maximized", which LoadForm compares
        /// against as text.
        /// </summary>
        private void SaveForm(SaveFormPositionControl saveFormControl, XmlWriter writer)
        {
            writer.WriteStartElement("position");
            writer.WriteElementString("state", saveFormControl.ParentWindow.WindowState.ToString());
            // Values come straight from the window's Top, Left, Width and Height, the same four
            // properties LoadForm later sets.
            writer.WriteElementString("top", DoubleParser.ToString(saveFormControl.ParentWindow.Top, null));
            writer.WriteElementString("left", DoubleParser.ToString(saveFormControl.ParentWindow.Left, null));
            writer.WriteElementString("width", DoubleParser.ToString(saveFormControl.ParentWindow.Width, null));
            writer.WriteElementString("height", DoubleParser.ToString(saveFormControl.ParentWindow.Height, null));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Types already written or read. It is cleared at the start of each Save and Load walk, so
        /// each control type is handled once per call, and a second instance of the same type is
        /// skipped.
        /// </summary>
        readonly List<Type> _savedUserSettings = new List<Type>();
        /// <summary>
        /// Reads _saveFormPosition, so it may only run inside Save after that field is set.
        /// </summary>
        private void SaveUserSettings(XmlWriter writer)
        {
            if (_saveFormPosition.TargetElement == null)
                return;

            _savedUserSettings.Clear();
            SaveUserSettings(_saveFormPosition.TargetElement, writer);
        }

        /// <summary>
        /// Collects public properties carrying SaveUserSettingAttribute, including inherited
        /// attribute use, and writes them under one element per type. The element name is the type
        /// name without backticks, then the element's Name, then "Settings": a MyGrid named Main
        /// gives MyGridMainSettings, and an unnamed one gives MyGridSettings.
        /// </summary>
        private void SaveUserSettings(FrameworkElement frameworkElement, XmlWriter writer)
        {
            //non-IE11.1.4
            var collection = new List<PropertyInfo>();
            foreach (var property in frameworkElement.GetType().GetProperties())
            {
                if (property.GetCustomAttributes(typeof(SaveUserSettingAttribute), true).Length > 0)
                {
                    collection.Add(property);
                }
            }
            if (collection.Count > 0 && !_savedUserSettings.Contains(frameworkElement.GetType()))
            {
                _savedUserSettings.Add(frameworkElement.GetType());
                var format = String.IsNullOrEmpty(frameworkElement.Name) ? "{0}Settings" : "{0}" + frameworkElement.Name + "Settings";
                // Backticks from generic type names such as List`1 are removed because they are
                // not allowed in XML names.
                writer.WriteStartElement(String.Format(format, frameworkElement.GetType().Name.Replace("`", String.Empty)));

                foreach (var property in collection)
                {
                    // A null property value is written as an empty element.
                    writer.WriteElementString(property.Name, property.GetValue(frameworkElement, null)?.ToString());
                }

                writer.WriteEndElement();
            }

            //обойдем дочерних
            var visualsCount = VisualTreeHelper.GetChildrenCount(frameworkElement);
            // Recursion continues into every FrameworkElement child, whether or not the parent had
            // settings; a child that is not a FrameworkElement is skipped together with its whole
            // subtree.
            for (int i = 0; i < visualsCount; i++)
            {
                var visual = VisualTreeHelper.GetChild(frameworkElement, i) as FrameworkElement;
                if (visual != null)
                {
                    SaveUserSettings(visual, writer);
                }
            }
        }

        /// <summary>
        /// Writes propertyGrid entries and, through ProcessSavePanel, splitter entries for the tree
        /// under contentControl. A Content can be at most one of ContentControl, Panel or
        /// TabControl, so at most one of the three branches below recurses.
        /// </summary>
        private void ProcessSaveSplitters(ContentControl contentControl, XmlWriter writer)
        {
            if (contentControl == null)
                return;

            //если текущий элемент это PropertyGrid - записать его в список
            //таким образом формируем в файл настроек список splitter'ов
            var crutch = contentControl as IPropertyGridViewCrutch;
            if (crutch != null)
            {
                SavePropertyGrid(crutch, writer);
            }

            //если это элемент ContentControl и его свойство Content 
            //также являются ContentControl то запустим рекурсию для него
            var subControl = contentControl.Content as ContentControl;
            if (subControl != null)
            {
                ProcessSaveSplitters(subControl, writer);
            }

            //если это ContentControl, Content которого - Grid, 
            var panel = contentControl.Content as Panel;
            if (panel != null)
            {
                ProcessSavePanel(panel, writer);
            }

            //если Content является таким классом как TabControl, надо обойти его Items у которых опять проверять является ли Content
            //элемент является ContentControl и снова запускать рекурсию
            var definedTabControl = contentControl.Content as TabControl;
            if (definedTabControl != null)
            {
                // Items that are not ContentControls arrive as null and return at the check at the
                // top.
                foreach (var item in definedTabControl.Items)
                {
                    ProcessSaveSplitters(item as ContentControl, writer);
                }
            }
        }

        /// <summary>
        /// Nested panels are always recursed, but splitters and content controls are only examined
        /// when this panel is a Grid, because splitter sizes come from that Grid's row and column
        /// definitions.
        /// </summary>
        private void ProcessSavePanel(Panel panel, XmlWriter writer)
        {
            //признак завершения для нашего случая - наличие в списке дочерних элементов - SaveFormControl и 
            //в качестве свойства TargetElement фигурирует ссылка на текущий sender
            var saveFormPositions = panel.Children.OfType<SaveFormPositionControl>().ToList();
            // Only the first SaveFormPositionControl found is compared; a different one means
            // another control saves this panel's layout, so nothing under it is written here.
            if (saveFormPositions.Any() && !Equals(saveFormPositions[0], _saveFormPosition)) return;

            foreach (var child in panel.Children)
            {
                //допустимо что этому родителю в свойство родителя подгружен еще один грид
                //например, TabControl layout="Tab2_OpenedWindowsLayout"
                var innerPanel = child as Panel;
                if (innerPanel != null)
                {
                    ProcessSavePanel(innerPanel, writer);
                }

                if (panel is Grid)
                {
                    //если текущий элемент это SaveGridSplitter - сохраним в списке его значения
                    var splitter = child as SaveGridSplitter;
                    if (splitter != null && splitter.SaveSplitter)
                    {
                        // Each splitter becomes a splitter element holding its InstId and the
                        // sizes of the rows or columns on either side of it.
                        writer.WriteStartElement("splitter");
                        writer.WriteElementString("name", splitter.InstId);

                        var targetCol = Grid.GetColumn(splitter);
                        var targetRow = Grid.GetRow(splitter);

                        //если сплитер тянется горизонтально или малюсенький
                        if (splitter.VerticalAlignment == VerticalAlignment.Center ||
                            splitter.ResizeDirection == GridResizeDirection.Rows)  //сохраним размеры строк что выше и ниже
                        {
                            // A splitter counts as a row splitter when it is centred vertically or
                            // resizes rows. Example: a splitter in row 2 of a five-row Grid writes
                            // row 1's ActualHeight as before and row 3's as after; in row 0 there
                            // is no row above, so before is "0".
                            RowDefinition beforeRowDefinition = null, afterRowDefinition = null;

                            if (targetRow - 1 >= 0)
                            {
                                beforeRowDefinition = ((Grid)panel).RowDefinitions[targetRow - 1];
                            }

                            if (targetRow + 1 < ((Grid)panel).RowDefinitions.Count)
                            {
                                afterRowDefinition = ((Grid)panel).RowDefinitions[targetRow + 1];
                            }

                            // A written "0" is raised to 1 when Load reads it back.
                            writer.WriteElementString("before", beforeRowDefinition != null ? DoubleParser.ToString(beforeRowDefinition.ActualHeight, null) : "0");
                            writer.WriteElementString("after", afterRowDefinition != null ? DoubleParser.ToString(afterRowDefinition.ActualHeight, null) : "0");
                            writer.WriteEndElement();
                        }
                        else //сохраним размеры столбцов что левее и правее
                        {
                            // Same rule as for rows, using the columns left and right of the
                            // splitter's column and their ActualWidth.
                            ColumnDefinition beforeColumnDefinition = null, afterColumnDefinition = null;

                            if (targetCol - 1 >= 0)
                            {
                                beforeColumnDefinition = ((Grid)panel).ColumnDefinitions[targetCol - 1];
                            }

                            if (targetCol + 1 < ((Grid)panel).ColumnDefinitions.Count)
                            {
                                afterColumnDefinition = ((Grid)panel).ColumnDefinitions[targetCol + 1];
                            }

                            writer.WriteElementString("before", beforeColumnDefinition != null ? DoubleParser.ToString(beforeColumnDefinition.ActualWidth, null) : "0");
                            writer.WriteElementString("after", afterColumnDefinition != null ? DoubleParser.ToString(afterColumnDefinition.ActualWidth, null) : "0");
                            writer.WriteEndElement();
                        }
                    }

                    //если текущий элемент является ContentControl, Content которого является Panel
                    //запускаем рекурсию - еще могут быть контролы внутри объекта
                    var realChild = (object)child;
                    // A child wrapped in a ContentPresenter is replaced by its Content, so a
                    // ContentControl inside it is still found.
                    var content = realChild as ContentPresenter;

                    if (content?.Content != null)
                        realChild = content.Content;

                    var control = realChild as ContentControl;
                    if (control != null)
                    {
                        // Goes back to ProcessSaveSplitters, which may reach further property
                        // grids and panels.
                        ProcessSaveSplitters(control, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Сохранить вылизанные PropertyGrid'ы
        /// </summary>
        /// <param name="propertyGrid"></param>
        /// <param name="writer"></param>
        private void SavePropertyGrid(IPropertyGridViewCrutch propertyGrid, XmlWriter writer)
        {
            if (propertyGrid == null) return;

            // Called from the splitter walk, so the entry lands inside the splitters element,
            // where Load looks for splitters/propertyGrid.
            writer.WriteStartElement("propertyGrid");
            writer.WriteElementString("name", propertyGrid.Name);
            writer.WriteElementString("FirstColumnWidth", DoubleParser.ToString(propertyGrid.FirstColumnWidth, null));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Загрузить разметку окна.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="path"></param>
        /// <param name="recordType"></param> 
        public void Load(List<ISettingItem> settings, string path, Type recordType)
        {
            SaveGridSplitter.ResetCreatedCount();
            try
            {
                // A missing file leaves the window and its controls as they are.
                if (!File.Exists(path)) return;

                if (settings == null || settings.Count == 0) return;

                var saveFormControl = settings[0] as SaveFormPositionControl;
                if (saveFormControl == null)
                    return;

                _saveFormPosition = saveFormControl;

                var document = new XmlDocument();
                // Malformed XML throws here and is caught below, so nothing is restored.
                document.Load(path);

                if (document.DocumentElement == null) return;

                if (saveFormControl.SaveTarget == Target.WholeForm)
                {
                    LoadForm(saveFormControl, document);
                }

                // User settings are applied before splitter sizes; an exception while restoring
                // settings ends the load, so no splitters are restored.
                LoadUserSettings(document);
                ProcessSplittersOnContentElement(saveFormControl.TargetElement, document);
            }
            catch (Exception)
            {
                
            }
            finally
            {
                _saveFormPosition = null;
            }
        }

        private void LoadUserSettings(XmlDocument document)
        {
            if (_saveFormPosition.TargetElement == null)
                return;

            _savedUserSettings.Clear();
            LoadUserSettings(_saveFormPosition.TargetElement, document);
        }

        /// <summary>
        /// Mirrors the Save walk: the same attribute search, the same once-per-type rule and the
        /// same element name, used here as an XPath such as MyGridMainSettings/Width relative to
        /// the root.
        /// </summary>
        private void LoadUserSettings(FrameworkElement frameworkElement, XmlDocument document)
        {
            if (document.DocumentElement == null) return;

            //non-IE11.1.4
            var collection = new List<PropertyInfo>();

            foreach (var property in frameworkElement.GetType().GetProperties())
            {
                if (property.GetCustomAttributes(typeof(SaveUserSettingAttribute), true).Length > 0)
                {
                    collection.Add(property);
                }
            }

            // Shares the set with Save; it is cleared at the start of each Load walk.
            if (collection.Count > 0 && !_savedUserSettings.Contains(frameworkElement.GetType()))
            {
                //проверим что настройки еще не ставились
                _savedUserSettings.Add(frameworkElement.GetType());
                var format = String.IsNullOrEmpty(frameworkElement.Name) ? "{0}Settings/{1}" : "{0}" + frameworkElement.Name + "Settings/{1}";
                foreach (var property in collection)
                {
                    var settingNode = document.DocumentElement.SelectSingleNode(String.Format(format, frameworkElement.GetType().Name.Replace("`", String.Empty), property.Name));
                    if (settingNode != null)
                    {
                        // A property with no saved node keeps its current value.
                        property.SetValue(frameworkElement, GetValFromXmlNode(property, settingNode), null);
                    }
                }
            }

            //обойдем дочерних
            var visualsCount = VisualTreeHelper.GetChildrenCount(frameworkElement);
            for (int i = 0; i < visualsCount; i++)
            {
                var visual = VisualTreeHelper.GetChild(frameworkElement, i) as FrameworkElement;
                if (visual != null)
                {
                    LoadUserSettings(visual, document);
                }
            }
        }

        /// <summary>
        /// Strings return the text unchanged. Enums parse ignoring case, so "maximized" gives
        /// Maximized. Double goes through DoubleParser, while float, int, byte and long use their
        /// Parse methods with the current culture. Other primitive types and decimal use
        /// Convert.ChangeType, e.g. "True" gives true for a bool. A parse failure throws, and
        /// Load's catch then stops the rest of the load.
        /// </summary>
        private object GetValFromXmlNode(PropertyInfo propertyInfo, XmlNode xmlNode)
        {
            // Only strings, enums, primitive types and decimal are restored; any other type gets
            // null.
            if (!propertyInfo.PropertyType.IsPrimitive && !propertyInfo.PropertyType.IsEnum && propertyInfo.PropertyType != typeof(decimal))
            {
                if (propertyInfo.PropertyType == typeof(System.String)) return xmlNode.InnerText;
                return null;
            }

            if (propertyInfo.PropertyType == typeof(System.String))
            {
                return xmlNode.InnerText;
            }
            
            if (propertyInfo.PropertyType.IsValueType)
            {
                if (propertyInfo.PropertyType.IsEnum)
                {
                    return Enum.Parse(propertyInfo.PropertyType, xmlNode.InnerText, true);
                }
                if (propertyInfo.PropertyType == typeof(double))
                {
                    return DoubleParser.Parse(xmlNode.InnerText);
                }
                if (propertyInfo.PropertyType == typeof(float))
                {
                    return Single.Parse(xmlNode.InnerText);
                }
                if (propertyInfo.PropertyType == typeof(int))
                {
                    return Int32.Parse(xmlNode.InnerText);
                }
                if (propertyInfo.PropertyType == typeof(byte))
                {
                    return Byte.Parse(xmlNode.InnerText);
                }
                if (propertyInfo.PropertyType == typeof(long))
                {
                    return Int64.Parse(xmlNode.InnerText);
                }
                return Convert.ChangeType(xmlNode.InnerText, propertyInfo.PropertyType);
            }
            return null;
        }

        /// <summary>
        /// Reads the position element written by SaveForm. A missing node keeps -1 for top, left,
        /// width or height, and a missing state is treated as not maximized.
        /// </summary>
        private void LoadForm(SaveFormPositionControl saveFormControl, XmlDocument document)
        {
            if (document.DocumentElement == null) return;

            var node = document.DocumentElement.SelectSingleNode("position/state");
            var state = string.Empty;
            if (node != null)
            {
                state = node.InnerText.Trim();
            }

            double topPosition = -1;
            double leftPosition = -1;
            double widthPosition = -1;
            double heightPosition = -1;

            node = document.DocumentElement.SelectSingleNode("position/top");
            if (node != null) { DoubleParser.TryParse(node.InnerText.Trim(), out topPosition); }

            node = document.DocumentElement.SelectSingleNode("position/left");
            if (node != null) { DoubleParser.TryParse(node.InnerText.Trim(), out leftPosition); }

            node = document.DocumentElement.SelectSingleNode("position/width");
            if (node != null) { DoubleParser.TryParse(node.InnerText.Trim(), out widthPosition); }

            node = document.DocumentElement.SelectSingleNode("position/height");
            if (node != null) { DoubleParser.TryParse(node.InnerText.Trim(), out heightPosition); }

            // The text must equal "Maximized" exactly, as WindowState.ToString writes it; any
            // other state leaves WindowState unchanged.
            var maximizedWindow = state == "Maximized";

            //если Maximized - развернем окно на максимум
            if (maximizedWindow)
            {
                saveFormControl.ParentWindow.WindowState = WindowState.Maximized;
            }

            // The virtual screen spans all monitors, so its left or top is negative when a monitor
            // lies left of or above the primary one.
            var virtualLeft = SystemParameters.VirtualScreenLeft;
            var virtualTop = SystemParameters.VirtualScreenTop;

            // Top and left are adjusted using the height and width read from the file, before
            // those two are adjusted on the next lines, so this order matters.
            topPosition = FormPositions.UpdateTopPosition(topPosition, heightPosition);

            leftPosition = FormPositions.UpdateLeftPosition(leftPosition, widthPosition);

            heightPosition = FormPositions.UpdateHeightPosition(heightPosition);

            widthPosition = FormPositions.UpdateWidthPosition(widthPosition);

            // A left or top beyond the virtual screen's left or top edge is not applied; e.g. with
            // VirtualScreenLeft 0, a left of -50 keeps the window's current Left.
            if (leftPosition >= virtualLeft)
                saveFormControl.ParentWindow.Left = leftPosition;
            if (topPosition >= virtualTop)
                saveFormControl.ParentWindow.Top = topPosition;
            if (widthPosition >= -1)
                saveFormControl.ParentWindow.Width = widthPosition;
            if (heightPosition >= -1)
                saveFormControl.ParentWindow.Height = heightPosition;
        }

        /// <summary>
        /// Загрузить плавающие сплитеры
        /// </summary>
        /// <param name="contentControl"></param>
        /// <param name="document"></param>
        private void ProcessSplittersOnContentElement(ContentControl contentControl, XmlDocument document)
        {
            // Builds lookup tables from the whole document, with splitter sizes keyed by InstId
            // and property grid widths keyed by Name, then applies them to the tree under
            // contentControl. Each recursive call for a ContentControl child reads the document
            // again.
            if (contentControl == null) return;

            var splitters = new Dictionary<string, double[]>();

            //non-IE1.3.6
            var propertySplitters = new Dictionary<string, double>();

            // Both lookups run only when the document has a root; otherwise the tables stay empty
            // and the walk below changes nothing.
            if (document.DocumentElement?.SelectNodes("splitters/splitter") != null)
            {
                foreach (XmlNode splitter in document.DocumentElement.SelectNodes("splitters/splitter"))
                {
                    var node = splitter.SelectSingleNode("name");
                    var splitterName = string.Empty;
                    if (node != null)
                    {
                        splitterName = node.InnerText.Trim();
                    }

                    var beforeDefinition = string.Empty;
                    var afterDefinition = string.Empty;
                    node = splitter.SelectSingleNode("before");
                    if (node != null)
                    {
                        beforeDefinition = node.InnerText.Trim();
                        beforeDefinition = beforeDefinition.Replace('.', ',');
                    }
                    node = splitter.SelectSingleNode("after");
                    if (node != null)
                    {
                        afterDefinition = node.InnerText.Trim();
                        afterDefinition = afterDefinition.Replace('.', ',');
                    }

                    double before; 
                    DoubleParser.TryParse(beforeDefinition, out before);

                    // Values below 1, including a saved "0" for a missing neighbour, become 1
                    // because they are used as star weights; e.g. before 0 and after 250 become 1
                    // and 250.
                    if (before < 1) before = 1;

                    double after;
                    DoubleParser.TryParse(afterDefinition, out after);

                    if (after < 1) after = 1;

                    // Two entries with the same name make Add throw, which ends Load through its
                    // catch.
                    splitters.Add(splitterName, new[] { before, after });
                }

                //non-IE1.3.6
                foreach (XmlNode propertyGrid in document.DocumentElement.SelectNodes("splitters/propertyGrid"))
                {
                    var node = propertyGrid.SelectSingleNode("name");
                    if (node == null) continue;
                    var propertyGridName = node.InnerText.Trim();
                    // Only the first entry for a name is kept; later ones are ignored.
                    if(!propertySplitters.ContainsKey(propertyGridName))
                    { 
                        node = propertyGrid.SelectSingleNode("FirstColumnWidth");
                        if (node != null)
                        {
                            // Unlike the splitter values, this uses Parse, so unreadable text
                            // throws and ends Load.
                            propertySplitters.Add(propertyGridName, DoubleParser.Parse(node.InnerText.Trim()));
                        }
                    }
                }
            }

            //если в контенте TabControl надо просмотреть все элементы, в которых грузить разметку
            var control = contentControl.Content as TabControl;
            if (control != null)
            {
                // Tab items that are not a ContentControl are skipped.
                foreach (var item in control.Items.OfType<ContentControl>())
                {
                    // Tab content is passed with no parent panel, so a splitter placed directly in
                    // it is not resized, but panels and controls inside it are still walked.
                    ProcessLoadElement(null, item.Content, splitters, propertySplitters);
                }
            }

            var panel = contentControl.Content as Panel;
            if (panel == null) return;

            //если это Grid
            var grid = panel as Grid;
            if (grid != null)
            {
                ProcessPanelLoad(grid, splitters, propertySplitters);
            }

            // Children of any panel type are checked: Grid children are walked for splitters, and
            // ContentControl children restart this method with their own content.
            foreach (var child in panel.Children)
            {
                //если это Grid
                var gridChild = child as Grid;
                if (gridChild != null)
                {
                    ProcessPanelLoad(gridChild, splitters, propertySplitters);
                }

                //может здесь будут элементы контроллы или панели - нужно проверить
                var controlChild = child as ContentControl;
                if (controlChild != null)
                {
                    ProcessSplittersOnContentElement(controlChild, document);
                }
            }
        }

        /// <summary>
        /// Same stop rule as ProcessSavePanel. Each child, unwrapped when it is a ContentPresenter,
        /// is passed to ProcessLoadElement with this panel as parent, so splitters can find the
        /// Grid's definitions.
        /// </summary>
        private void ProcessPanelLoad(Panel panel, Dictionary<string, double[]> splitters, Dictionary<string, double> propertySplitters)
        {
            //признак завершения для нашего случая - наличие в списке дочерних элементов - SaveFormControl и 
            //в качестве свойства TargetElement фигурирует ссылка на текущий sender
            var saveFormPositions = panel.Children.OfType<SaveFormPositionControl>().ToList();
            if (saveFormPositions.Any() && !Equals(saveFormPositions[0], _saveFormPosition)) return;

            foreach (var child in panel.Children)
            {
                //если Content оборачивается в ContentPresenter
                var content = child as ContentPresenter;
                //если Content -- это контрол или Grid, который содержит контролы
                object realChild = null;
                if (content != null)
                {
                    realChild = content.Content;
                }
                else
                {
                    realChild = child;
                }

                ProcessLoadElement(panel, realChild, splitters, propertySplitters);
            }
        }

        /// <summary>
        /// Recurses into ContentControl content, sets a property grid's width, walks a nested panel
        /// and resizes the definitions beside a splitter. panel is the element's parent and must be
        /// a Grid for the splitter step; when it is not, the method returns before the last step.
        /// </summary>
        private void ProcessLoadElement(Panel panel, object realChild, Dictionary<string, double[]> splitters, Dictionary<string, double> propertySplitters)
        {
            var realChildContentControl = realChild as ContentControl;
            if (realChildContentControl != null)
            {
                // Content is passed with no parent, since a ContentControl is not a panel.
                ProcessLoadElement(null, realChildContentControl.Content, splitters, propertySplitters);
            }

            var propertyGrid = realChild as IPropertyGridViewCrutch;
            if (propertyGrid != null)
            {
                var propertyGridName = propertyGrid.Name;
                double splitter;
                if (propertySplitters.TryGetValue(propertyGridName, out splitter))
                {
                    propertyGrid.FirstColumnWidth = splitter;
                }
            }

            //non-IE1.3.6

            //если это Panel
            var realPanel = realChild as Panel;
            if (realPanel != null)
            {
                ProcessPanelLoad(realPanel, splitters, propertySplitters);
            }

            //если это Grid
            var grid = panel as Grid;
            if (grid == null) return;
            var splittr = realChild as SaveGridSplitter;
            // Splitters with SaveSplitter false are left alone, matching Save, which writes
            // nothing for them.
            if (splittr != null && splittr.SaveSplitter)
            {
                //наши 2 дочерних RowDefinition или ColumnDefinition что выше и ниже
                double[] newSplitter;

                // A splitter with no saved entry leaves the Grid unchanged.
                if (splitters.TryGetValue(splittr.InstId, out newSplitter))
                {
                    var targetCol = Grid.GetColumn(splittr);
                    // The row-or-column choice below uses the same test as Save, so each splitter
                    // is restored along the axis its sizes were saved from.
                    var targetRow = Grid.GetRow(splittr);

                    //если сплитер тянется горизонтально
                    if (splittr.VerticalAlignment == VerticalAlignment.Center ||
                        splittr.ResizeDirection == GridResizeDirection.Rows)
                    {
                        if (targetRow - 1 >= 0)
                        {
                            // Saved pixel sizes become star weights, so only their ratio is kept:
                            // saved sizes of 120 and 360 give 120* and 360*, and the two rows keep
                            // a 1:3 ratio to each other.
                            grid.RowDefinitions[targetRow - 1].Height = new GridLength(newSplitter[0], GridUnitType.Star);
                        }

                        if (targetRow + 1 < grid.RowDefinitions.Count)
                        {
                            grid.RowDefinitions[targetRow + 1].Height = new GridLength(newSplitter[1], GridUnitType.Star);
                        }
                    }
                    else //если вытягивать сплиттер по вертикали
                    {
                        // Same for the columns on either side, using Width.
                        if (targetCol - 1 >= 0)
                        {
                            grid.ColumnDefinitions[targetCol - 1].Width = new GridLength(newSplitter[0], GridUnitType.Star);
                        }

                        if (targetCol + 1 < grid.ColumnDefinitions.Count)
                        {
                            grid.ColumnDefinitions[targetCol + 1].Width = new GridLength(newSplitter[1], GridUnitType.Star);
                        }
                    }
                }

            }

            //если ContentControl с  Content -> Panel
            if (realChild is ContentControl content2)
            {
                // Only reached when the parent is a Grid.
                var containedPanel = content2.Content as Panel;
                if (containedPanel != null)
                {
                    ProcessPanelLoad(containedPanel, splitters, propertySplitters);
                }
            }
        }
    }

    /// <summary>
    /// Marks properties for Save and Load; only public ones are found, because GetProperties is
    /// called without binding flags.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class SaveUserSettingAttribute : Attribute
    {   
    }

}
