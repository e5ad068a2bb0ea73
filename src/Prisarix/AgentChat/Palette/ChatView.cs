/*
 * Builds control trees for ChatView: a captioned text box whose Enter key runs a bound command, a
 * bare FeedView, a bare WrapPanel, and an attachment chip that holds an icon or thumbnail, a name
 * and a remove button. Every Build method takes a service provider, gets a context from
 * CreateContext, stores the new root as IntermediateRoot, then walks down the tree. While it sets
 * a control's properties and bindings, that control is pushed as the current parent, and it is
 * popped afterwards. Data bindings are compiled one-step property paths that follow
 * PropertyChanged notifications, and icon geometry comes from dynamic resources. CS1591, the
 * warning for public members without XML docs, is turned off for the whole file.
 */
#pragma warning disable CS1591

namespace Prisarix.AgentChat.Palette
{
    internal sealed partial class ChatView : global::Avalonia.Controls.UserControl
    {
        private partial class XamlClosure_2
        {
            /// <summary>
            /// Returns the root StackPanel typed as object. The panel holds a caption TextBlock
            /// above a TextBox, and all three text values plus the Enter command come from
            /// bindings.
            /// </summary>
            public static object Build_3(global::System.IServiceProvider e)
            {
                // The context carries the parent stack and the current target property that the
                // markup extensions below read during ProvideValue.
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Prisarix.AgentChat.Palette.ChatView> __context = CreateContext(e);
                // The root is registered before any child exists, so extensions that ask the
                // context for the root during this build get this panel.
                __context.IntermediateRoot = new global::Avalonia.Controls.StackPanel();
                object __self = __context.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(__self)).BeginInit();
                global::Avalonia.Controls.StackPanel __self2 = (global::Avalonia.Controls.StackPanel)__self;
                // Every PushParent in this method is matched by a PopParent in reverse order; an
                // unbalanced pair would leave later ProvideValue calls seeing the wrong ancestor.
                __context.PushParent(__self2);
                // With two children, a spacing of 4 gives one 4-pixel gap between the caption and
                // the text box.
                __self2.Spacing = 4;
                // These locals all refer to the same panel; later code reads the children
                // collection through __parent3 and ends initialization through __parent.
                object __parent = __self;
                global::Avalonia.Controls.StackPanel __parent2 = __self2;
                global::Avalonia.Controls.StackPanel __parent3 = __self2;
                global::Avalonia.Controls.Controls __items = ((global::Avalonia.Controls.Panel)(__self2)).Children;
                global::Avalonia.Controls.TextBlock __self4 = new global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock __self3 = __self4;
                ((global::System.ComponentModel.ISupportInitialize)(__self4)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(__items)).Add(__self4);
                global::Avalonia.Controls.TextBlock __parent4 = __self3;
                global::Avalonia.Controls.TextBlock __self5 = __self3;
                __context.PushParent(__self5);
                global::Avalonia.Controls.TextBlock __self6 = __self5;
                ((global::Avalonia.StyledElement)(__self6)).Classes.Add("caption");
                global::Avalonia.StyledProperty<string> __prop = global::Avalonia.Controls.TextBlock.TextProperty;
                // A one-step compiled path resolved against the data context; the INPC accessor
                // re-reads the value whenever the source raises PropertyChanged for it.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.lq(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext = __context;
                // The target property is set only for the duration of ProvideValue and cleared
                // right after, so no later extension sees a stale target.
                __context.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding = __bind.ProvideValue(__bindContext);
                __context.ProvideTargetProperty = null;
                // Attaches the binding, so the caption text follows the source value from now on.
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self6, __prop, __binding);
                // Pops the TextBlock, which makes the StackPanel the current parent again before
                // the next sibling is built.
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self5)).EndInit();
                // Reads the same panel's Children again; the TextBox is appended after the
                // caption, so it appears below it.
                global::Avalonia.Controls.Controls __items2 = ((global::Avalonia.Controls.Panel)(__parent3)).Children;
                global::Avalonia.Controls.TextBox __self7 = new global::Avalonia.Controls.TextBox();
                global::Avalonia.Controls.TextBox __self8 = __self7;
                ((global::System.ComponentModel.ISupportInitialize)(__self7)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(__items2)).Add(__self7);
                global::Avalonia.Controls.TextBox __parent5 = __self8;
                global::Avalonia.Controls.TextBox __self9 = __self8;
                __context.PushParent(__self9);
                global::Avalonia.Controls.TextBox __self10 = __self9;
                global::Avalonia.Controls.TextBox __self11 = __self9;
                // The watermark is bound rather than fixed, so the placeholder text can change
                // with the source.
                global::Avalonia.StyledProperty<string> __prop2 = global::Avalonia.Controls.TextBox.WatermarkProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind2 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.ls(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext2 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.WatermarkProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding2 = __bind2.ProvideValue(__bindContext2);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self11, __prop2, __binding2);
                global::Avalonia.Controls.TextBox __parent6 = __self10;
                // TextBox.Text defaults to two-way binding in Avalonia, so typed text is written
                // back to the bound source property as well as read from it.
                global::Avalonia.StyledProperty<string> __prop3 = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind3 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.lv(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext3 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.TextBox.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding3 = __bind3.ProvideValue(__bindContext3);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__parent6, __prop3, __binding3);
                // The key binding goes into the TextBox's own KeyBindings list, so it reacts only
                // while key input reaches this TextBox.
                global::System.Collections.Generic.List<global::Avalonia.Input.KeyBinding> __items3 = ((global::Avalonia.Input.InputElement)(__self11)).KeyBindings;
                global::Avalonia.Input.KeyBinding __self12 = new global::Avalonia.Input.KeyBinding();
                global::Avalonia.Input.KeyBinding __self13 = __self12;
                __context.PushParent(__self13);
                global::Avalonia.Input.KeyBinding __self14 = __self13;
                // The gesture is Enter with no modifiers; the key match also compares modifiers
                // exactly, so Shift+Enter or Ctrl+Enter do not trigger the command.
                __self14.Gesture = global::Avalonia.Input.KeyGesture.Parse("Enter");
                global::Avalonia.Input.KeyBinding __self15 = __self13;
                // When Enter matches, the key binding runs the bound command only if the command's
                // CanExecute returns true; otherwise the key press is left unhandled.
                global::Avalonia.StyledProperty<global::System.Windows.Input.ICommand> __prop4 = global::Avalonia.Input.KeyBinding.CommandProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind4 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.lx(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext4 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Input.KeyBinding.CommandProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding4 = __bind4.ProvideValue(__bindContext4);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self15, __prop4, __binding4);
                // Pops the KeyBinding; unlike the controls above, it is added to its list only
                // after its gesture and command are set.
                __context.PopParent();
                ((global::System.Collections.Generic.List<global::Avalonia.Input.KeyBinding>)(__items3)).Add(__self12);
                // Pops the TextBox and then ends its initialization, after its key binding is
                // already in place.
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self9)).EndInit();
                // Pops the root panel, leaving the parent stack as it was when this method began.
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__parent)).EndInit();
                // Returns the finished panel typed as object.
                return __self;
            }

            /// <summary>
            /// Returns a new FeedView with nothing set on it; the context is created only to
            /// register the root, and any content comes from FeedView itself.
            /// </summary>
            public static object Build_4(global::System.IServiceProvider e)
            {
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Prisarix.AgentChat.Palette.ChatView> __context = CreateContext(e);
                __context.IntermediateRoot = new global::Prisarix.AgentChat.Palette.FeedView();
                object __self = __context.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(__self)).BeginInit();
                ((global::System.ComponentModel.ISupportInitialize)(__self)).EndInit();
                return __self;
            }

            /// <summary>
            /// Returns a new WrapPanel with all default settings, with no children and no bindings.
            /// </summary>
            public static object Build_5(global::System.IServiceProvider e)
            {
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Prisarix.AgentChat.Palette.ChatView> __context = CreateContext(e);
                __context.IntermediateRoot = new global::Avalonia.Controls.WrapPanel();
                object __self = __context.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(__self)).BeginInit();
                ((global::System.ComponentModel.ISupportInitialize)(__self)).EndInit();
                return __self;
            }

            /// <summary>
            /// Builds the attachment chip: a Border whose style classes and tooltip are bound,
            /// holding a horizontal row of a document icon or a thumbnail, a name and a remove
            /// button.
            /// </summary>
            public static object Build_6(global::System.IServiceProvider e)
            {
                global::CompiledAvaloniaXaml.XamlIlContext.Context<global::Prisarix.AgentChat.Palette.ChatView> __context = CreateContext(e);
                __context.IntermediateRoot = new global::Avalonia.Controls.Border();
                object __self = __context.IntermediateRoot;
                ((global::System.ComponentModel.ISupportInitialize)(__self)).BeginInit();
                global::Avalonia.Controls.Border __self2 = (global::Avalonia.Controls.Border)__self;
                __context.PushParent(__self2);
                object __parent = __self;
                global::Avalonia.Controls.Border __parent2 = __self2;
                global::Avalonia.Controls.Border __self3 = __parent2;
                ((global::Avalonia.StyledElement)(__self3)).Classes.Add("attachment");
                global::Avalonia.Controls.Border __parent3 = __self3;
                global::Avalonia.Controls.Border __self4 = __self3;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nh(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext = __context;
                // A style class is not a property, so the target is given as the string
                // "class:reading" while ProvideValue runs.
                __context.ProvideTargetProperty = "class:reading";
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding = __bind.ProvideValue(__bindContext);
                __context.ProvideTargetProperty = null;
                global::Avalonia.Data.IBinding __binding2 = __binding;
                // BindClass adds "reading" to the Border's classes while the bound value is true
                // and removes it while false, so styles can react to that state.
                global::Avalonia.StyledElementExtensions.BindClass(__self4, "reading", __binding2);
                global::Avalonia.Controls.Border __parent4 = __self3;
                global::Avalonia.Controls.Border __self5 = __self3;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind2 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nj(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext2 = __context;
                // Works the same way as the reading class: "truncated" is present only while its
                // bound value is true.
                __context.ProvideTargetProperty = "class:truncated";
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding3 = __bind2.ProvideValue(__bindContext2);
                __context.ProvideTargetProperty = null;
                __binding2 = __binding3;
                global::Avalonia.StyledElementExtensions.BindClass(__self5, "truncated", __binding2);
                global::Avalonia.Controls.Border __self6 = __self3;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind3 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nl(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext3 = __context;
                // ToolTip.Tip is an attached property, so it is named as the target here, and the
                // tooltip binding is then applied to the Border through XamlDynamicSetters rather
                // than through Bind.
                __context.ProvideTargetProperty = global::Avalonia.Controls.ToolTip.TipProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding4 = __bind3.ProvideValue(__bindContext3);
                __context.ProvideTargetProperty = null;
                global::CompiledAvaloniaXaml.XamlDynamicSetters.afd(__self6, __binding4);
                // __self4 is the same Border, so the row built next becomes the chip's content.
                global::Avalonia.Controls.Border __parent5 = __self4;
                global::Avalonia.Controls.StackPanel __self7 = new global::Avalonia.Controls.StackPanel();
                global::Avalonia.Controls.StackPanel __self8 = __self7;
                ((global::System.ComponentModel.ISupportInitialize)(__self7)).BeginInit();
                ((global::Avalonia.Controls.Decorator)(__parent5)).Child = __self7;
                global::Avalonia.Controls.StackPanel __parent6 = __self8;
                global::Avalonia.Controls.StackPanel __self9 = __self8;
                __context.PushParent(__self9);
                // Horizontal orientation lays out the icon or thumbnail, the name and the remove
                // button left to right in the order they are added.
                __self9.Orientation = global::Avalonia.Layout.Orientation.Horizontal;
                global::Avalonia.Controls.StackPanel __parent7 = __self9;
                global::Avalonia.Controls.StackPanel __parent8 = __self9;
                global::Avalonia.Controls.Controls __items = ((global::Avalonia.Controls.Panel)(__self9)).Children;
                global::Avalonia.Controls.PathIcon __self10 = new global::Avalonia.Controls.PathIcon();
                global::Avalonia.Controls.PathIcon __self11 = __self10;
                ((global::System.ComponentModel.ISupportInitialize)(__self10)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(__items)).Add(__self10);
                global::Avalonia.Controls.PathIcon __parent9 = __self11;
                global::Avalonia.Controls.PathIcon __self12 = __self11;
                __context.PushParent(__self12);
                global::Avalonia.Controls.PathIcon __self13 = __self12;
                ((global::Avalonia.StyledElement)(__self13)).Classes.Add("document");
                global::Avalonia.Controls.PathIcon __parent10 = __self13;
                global::Avalonia.Controls.PathIcon __self14 = __self13;
                global::Avalonia.StyledProperty<global::Avalonia.Media.Geometry> __prop = global::Avalonia.Controls.PathIcon.DataProperty;
                // The geometry is looked up by the resource key IconDocument, and as a dynamic
                // resource it updates if the resource under that key changes.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension __bind4 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension("IconDocument");
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext4 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.PathIcon.DataProperty;
                global::Avalonia.Data.IBinding __bindResult = __bind4.ProvideValue(__bindContext4);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self14, __prop, __bindResult);
                global::Avalonia.Controls.PathIcon __self15 = __self12;
                global::Avalonia.StyledProperty<bool> __prop2 = global::Avalonia.Visual.IsVisibleProperty;
                // Not() inverts the bound boolean, so the icon is visible only while the value is
                // false.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind5 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Not().Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nn(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext5 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding5 = __bind5.ProvideValue(__bindContext5);
                __context.ProvideTargetProperty = null;
                // The thumbnail Border below binds IsVisible to the same path without Not, so with
                // true the thumbnail shows and the icon hides, and with false the icon shows and
                // the thumbnail hides.
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self15, __prop2, __binding5);
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self12)).EndInit();
                global::Avalonia.Controls.Controls __items2 = ((global::Avalonia.Controls.Panel)(__parent7)).Children;
                global::Avalonia.Controls.Border __self16 = new global::Avalonia.Controls.Border();
                global::Avalonia.Controls.Border __self17 = __self16;
                ((global::System.ComponentModel.ISupportInitialize)(__self16)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(__items2)).Add(__self16);
                global::Avalonia.Controls.Border __parent11 = __self17;
                global::Avalonia.Controls.Border __self18 = __self17;
                __context.PushParent(__self18);
                global::Avalonia.Controls.Border __self19 = __self18;
                ((global::Avalonia.StyledElement)(__self19)).Classes.Add("thumbnail");
                global::Avalonia.Controls.Border __parent12 = __self19;
                global::Avalonia.Controls.Border __self20 = __self19;
                global::Avalonia.StyledProperty<bool> __prop3 = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind6 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nn(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext6 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Visual.IsVisibleProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding6 = __bind6.ProvideValue(__bindContext6);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self20, __prop3, __binding6);
                global::Avalonia.Controls.Border __self21 = __self19;
                global::Avalonia.Controls.Image __self22 = new global::Avalonia.Controls.Image();
                global::Avalonia.Controls.Image __self23 = __self22;
                ((global::System.ComponentModel.ISupportInitialize)(__self22)).BeginInit();
                ((global::Avalonia.Controls.Decorator)(__self21)).Child = __self22;
                global::Avalonia.Controls.Image __parent13 = __self23;
                global::Avalonia.Controls.Image __self24 = __self23;
                __context.PushParent(__self24);
                global::Avalonia.Controls.Image __self25 = __self24;
                ((global::Avalonia.StyledElement)(__self25)).Classes.Add("thumbnail");
                // High-quality interpolation gives a smoother result when the bitmap is drawn at a
                // size different from its own.
                global::Avalonia.Media.RenderOptions.SetBitmapInterpolationMode(__self25, global::Avalonia.Media.Imaging.BitmapInterpolationMode.HighQuality);
                global::Avalonia.Controls.Image __parent14 = __self24;
                global::Avalonia.Controls.Image __self26 = __self24;
                global::Avalonia.StyledProperty<global::Avalonia.Media.IImage> __prop4 = global::Avalonia.Controls.Image.SourceProperty;
                // The bound value passes through ThumbnailConverter.Instance before it reaches
                // Image.Source, so the source property need not already be an image.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind7 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.np(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                ((global::Avalonia.Data.BindingBase)__bind7).Converter = global::Prisarix.AgentChat.Palette.ThumbnailConverter.Instance;
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext7 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.Image.SourceProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding7 = __bind7.ProvideValue(__bindContext7);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self26, __prop4, __binding7);
                // Pops the Image and then the thumbnail Border, ending their initialization inner
                // control first.
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self23)).EndInit();
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self18)).EndInit();
                // __parent6 is the same horizontal row, so the name text is appended after the
                // icon and thumbnail.
                global::Avalonia.Controls.Controls __items3 = ((global::Avalonia.Controls.Panel)(__parent6)).Children;
                global::Avalonia.Controls.TextBlock __self27 = new global::Avalonia.Controls.TextBlock();
                global::Avalonia.Controls.TextBlock __self28 = __self27;
                ((global::System.ComponentModel.ISupportInitialize)(__self27)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(__items3)).Add(__self27);
                global::Avalonia.Controls.TextBlock __parent15 = __self28;
                global::Avalonia.Controls.TextBlock __self29 = __self28;
                __context.PushParent(__self29);
                global::Avalonia.Controls.TextBlock __parent16 = __self29;
                global::Avalonia.Controls.TextBlock __self30 = __self29;
                global::Avalonia.StyledProperty<string> __prop5 = global::Avalonia.Controls.TextBlock.TextProperty;
                // The name text is a plain one-way compiled binding; its long-value handling is
                // not set here.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind8 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nr(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext8 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.TextBlock.TextProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding8 = __bind8.ProvideValue(__bindContext8);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__parent16, __prop5, __binding8);
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self29)).EndInit();
                // __parent7 is the row again, so the remove button takes the last slot.
                global::Avalonia.Controls.Controls __items4 = ((global::Avalonia.Controls.Panel)(__parent7)).Children;
                global::Avalonia.Controls.Button __self31 = new global::Avalonia.Controls.Button();
                global::Avalonia.Controls.Button __self32 = __self31;
                ((global::System.ComponentModel.ISupportInitialize)(__self31)).BeginInit();
                ((global::Avalonia.Collections.AvaloniaList<global::Avalonia.Controls.Control>)(__items4)).Add(__self31);
                global::Avalonia.Controls.Button __parent17 = __self32;
                global::Avalonia.Controls.Button __self33 = __self32;
                __context.PushParent(__self33);
                global::Avalonia.Controls.Button __self34 = __self33;
                global::Avalonia.Controls.Button __self35 = __self33;
                ((global::Avalonia.StyledElement)(__self35)).Classes.Add("icon");
                ((global::Avalonia.StyledElement)(__self35)).Classes.Add("dismiss");
                ((global::Avalonia.Input.InputElement)(__self34)).Focusable = false;
                global::Avalonia.Controls.Button __parent18 = __self34;
                global::Avalonia.Controls.Button __self36 = __self34;
                global::Avalonia.StyledProperty<global::System.Windows.Input.ICommand> __prop6 = global::Avalonia.Controls.Button.CommandProperty;
                // The button's command comes from the bound source; if that command's CanExecute
                // returns false, the button is disabled.
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __bind9 = new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension(new global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.CompiledBindingPathBuilder(1).Property(global::CompiledAvaloniaXaml.XamlIlHelpers.nt(), new global::System.Func<global::System.WeakReference<object>, global::Avalonia.Data.Core.IPropertyInfo, global::Avalonia.Data.Core.Plugins.IPropertyAccessor>(global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindings.PropertyInfoAccessorFactory.CreateInpcPropertyAccessor)).Build());
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext9 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.Button.CommandProperty;
                global::Avalonia.Markup.Xaml.MarkupExtensions.CompiledBindingExtension __binding9 = __bind9.ProvideValue(__bindContext9);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__parent18, __prop6, __binding9);
                // The tooltip and the automation name use the same Strings.AttachmentRemove text,
                // which gives screen readers a label for a button whose content is only an icon.
                global::Avalonia.Controls.ToolTip.SetTip(__self33, global::Prisarix.AgentChat.Presentation.Strings.AttachmentRemove);
                global::Avalonia.Automation.AutomationProperties.SetName(__self33, global::Prisarix.AgentChat.Presentation.Strings.AttachmentRemove);
                global::Avalonia.Controls.Button __parent19 = __self33;
                global::Avalonia.Controls.PathIcon __self37 = new global::Avalonia.Controls.PathIcon();
                global::Avalonia.Controls.PathIcon __self38 = __self37;
                ((global::System.ComponentModel.ISupportInitialize)(__self37)).BeginInit();
                ((global::Avalonia.Controls.ContentControl)(__parent19)).Content = __self37;
                global::Avalonia.Controls.PathIcon __parent20 = __self38;
                global::Avalonia.Controls.PathIcon __self39 = __self38;
                __context.PushParent(__self39);
                global::Avalonia.Controls.PathIcon __parent21 = __self39;
                global::Avalonia.Controls.PathIcon __self40 = __self39;
                global::Avalonia.StyledProperty<global::Avalonia.Media.Geometry> __prop7 = global::Avalonia.Controls.PathIcon.DataProperty;
                // The dismiss glyph is looked up by the resource key IconDismiss and follows
                // changes to that resource like the document icon.
                global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension __bind10 = new global::Avalonia.Markup.Xaml.MarkupExtensions.DynamicResourceExtension("IconDismiss");
                global::CompiledAvaloniaXaml.XamlIlContext.Context<Prisarix.AgentChat.Palette.ChatView> __bindContext10 = __context;
                __context.ProvideTargetProperty = global::Avalonia.Controls.PathIcon.DataProperty;
                global::Avalonia.Data.IBinding __bindResult2 = __bind10.ProvideValue(__bindContext10);
                __context.ProvideTargetProperty = null;
                global::Avalonia.AvaloniaObjectExtensions.Bind(__self40, __prop7, __bindResult2);
                // The pops that follow unwind in reverse order: dismiss icon, button, row and
                // finally the chip Border.
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self39)).EndInit();
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self33)).EndInit();
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self7)).EndInit();
                // The chip Border's EndInit runs last, after every nested control has finished
                // initializing.
                __context.PopParent();
                ((global::System.ComponentModel.ISupportInitialize)(__self4)).EndInit();
                // Returns the finished Border typed as object.
                return __self;
            }
        }
    }
}
#pragma warning restore CS1591
