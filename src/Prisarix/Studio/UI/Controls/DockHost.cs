/*
 * Wraps a DockingManager so that named tool panels can be registered, shown, hidden and their
 * layout saved, loaded or reset. Each registered panel is kept in the layout, hidden when a file
 * does not mention it, and a shared PanelHomeStrategy remembers which side each panel lives on, so
 * a hidden panel comes back where it was. Loading tries the current XML file, then a legacy file
 * converted by LegacyDockLayout, then adds the missing panels. Open document tabs are lifted out
 * before a new layout replaces the old one and put back afterwards.
 */
using AvalonDock;
using AvalonDock.Controls;
using AvalonDock.Layout;
using AvalonDock.Layout.Serialization;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using ExceptionSuspicious = System.Diagnostics.Trace;


namespace Prisarix.Studio.UI.Controls
{
    internal sealed partial class DockHost
    {
        private readonly DockingManager _manager;
        /// <summary>
        /// Set by LoadLayout. Until then SaveLayout writes nothing, so an early save cannot
        /// overwrite the user's file with the empty default layout.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// The same instance is the manager's LayoutUpdateStrategy, so it also decides where panels
        /// go when AvalonDock places them later.
        /// </summary>
        private readonly PanelHomeStrategy _homes = new PanelHomeStrategy();

        /// <summary>
        /// Keyed by the panel's ContentId. Reading or importing a layout takes each panel's live
        /// content, caption and icon from here.
        /// </summary>
        private readonly Dictionary<string, Bar> _bars = new Dictionary<string, Bar>();

        public DockHost( DockingManager manager )
        {
            Guard.ThrowIf.Argument.IsNull( manager );

            _manager = manager;
            _manager.LayoutUpdateStrategy = _homes;
            _manager.LayoutChanged += ( _, _ ) =>
            {
                // Every new root has its Updated event hooked and its current placement remembered
                // at once, so homes follow whichever layout is in use.
                Track( _manager.Layout );
                // Панель, перетянутая из окна в плавающее окно, попадает только в LayoutChanged,
                // а не в парсинг макета, поэтому её создание приходится ловить здесь.
                AttachFloatingWindows();
            };
            // Floating windows restored while the manager was not yet loaded are hooked here.
            _manager.Loaded += ( _, _ ) => AttachFloatingWindows();
            // Windows created when a panel is dragged out of the dock.
            _manager.LayoutFloatingWindowControlCreated +=
                ( _, e ) => FloatingWindowMessages.AttachDraggedOut( e.LayoutFloatingWindowControl );
            // Assigned after the handlers are attached, so the initial root also reaches Track
            // through LayoutChanged.
            _manager.Layout = new LayoutRoot();
        }

        /// <summary>
        /// Добавляет панель в закреплённой раскладке по умолчанию; позже она прежняя или та
        /// из файла пользователя.
        /// </summary>
        public void AddBar( string name, object control, string caption, ImageSource icon )
        {
            Guard.ThrowIf.Argument.IsNull( name );

            Guard.ThrowIf.Argument.IsNull( control );

            Guard.ThrowIf.Argument.IsNull( caption );

            // The home is set before AddHidden, because PlaceAtHome reads it to choose the side.
            _homes.SetHome( name, DefaultSide( name ) );
            _bars[ name ] = new Bar( DockContent.Wrap( control ), caption, icon );
            AddHidden( name );
        }

        /// <summary>
        /// Код открывает панель по имени.
        /// </summary>
        public void ShowBar( string name )
        {
            Guard.ThrowIf.Argument.IsNull( name );
            // An unregistered name is ignored without error.
            LayoutAnchorable? panel = Find( name );
            if ( panel is null )
            {
                return;
            }
            if ( panel.IsHidden )
            {
                panel.Show();
            }
            // Selecting and activating the panel brings it to the front of its pane even when it
            // was a background tab.
            panel.IsSelected = true;
            panel.IsActive = true;
        }

        /// <summary>
        /// Код скрывает панель по имени.
        /// </summary>
        public void HideBar( string name )
        {
            Guard.ThrowIf.Argument.IsNull( name );
            Find( name )?.Hide();
        }

        /// <summary>
        /// Видна ли панель. Закрытую «Авто-скрывать» тоже помечает видимой, поэтому строку меню
        /// сверяют по ней: без проверки она показывала бы то, что видят на краю.
        /// </summary>
        public bool IsBarVisible( string name )
        {
            Guard.ThrowIf.Argument.IsNull( name );
            LayoutAnchorable? panel = Find( name );
            // For example, a panel collapsed to an edge by auto-hide has IsVisible true but yields
            // false here.
            return panel is not null && panel.IsVisible && panel.IsSelected && !panel.IsAutoHidden;
        }

        public void SaveLayout( string path )
        {
            Guard.ThrowIf.Argument.IsNull( path );

            if ( !_loaded )
            {
                return;
            }
            // The serializer writes the whole current layout, hidden panels included, into
            // whatever SettingsFile.Write hands it.
            SettingsFile.Write( path, written => new XmlLayoutSerializer( _manager ).Serialize( written ) );
        }

        /// <summary>
        /// Читает раскладку пользователя. Испорченный макет отбрасывается.
        /// </summary>
        public void LoadLayout( string path, string legacyPath )
        {
            Guard.ThrowIf.Argument.IsNull( path );


            Guard.ThrowIf.Argument.IsNull( legacyPath );



            // Set first, so later saves go through even when no file could be restored.
            _loaded = true;
            // Deserialize cancels every element whose ContentId is not a registered bar, so
            // document tabs would be lost without being taken out first.
            ViewTabs views = TakeViewTabs();
            bool restored = File.Exists( path ) && Deserialize( path );
            if ( !restored )
            {
                // A missing or unreadable file is removed. File.Delete does not throw when the
                // file does not exist.
                Delete( path );
            }
            // The legacy file is tried only when the current one failed. If it is imported, it is
            // saved at once in the current format, so the next start reads that instead.
            bool imported = !restored && File.Exists( legacyPath ) && Import( legacyPath );
            // Panels that the file does not mention are added hidden at their homes, so Find and
            // ShowBar still reach them.
            AddMissingBars();
            PutViewTabs( views );
            if ( imported )
            {
                SaveLayout( path );
            }
        }

        public void ResetLayout( string defaultPath, string defaultLegacyPath )
        {
            Guard.ThrowIf.Argument.IsNull( defaultPath );

            
            Guard.ThrowIf.Argument.IsNull( defaultLegacyPath );

            ViewTabs open = TakeViewTabs();
            // Homes go back to their defaults first, so that panels added by AddMissingBars land
            // on their default sides.
            foreach ( string name in _bars.Keys )
            {
                _homes.SetHome( name, DefaultSide( name ) );
            }

            bool restored;

            if ( File.Exists( defaultPath ) )
            {
                // If the default file exists but fails to read, the legacy default is not tried
                // and the layout falls back to an empty root.
                restored = Deserialize( defaultPath );
            }
            else
            {
                restored = File.Exists( defaultLegacyPath ) && Import( defaultLegacyPath );
            }

            if ( !restored )
            {
                _manager.Layout = new LayoutRoot();
            }
            AddMissingBars();
            PutViewTabs( open );
        }

        private bool Deserialize( string path )
        {
            try
            {
                XmlLayoutSerializer serializer = new XmlLayoutSerializer( _manager );
                serializer.LayoutSerializationCallback += ( _, e ) =>
                {
                    // The callback runs for each serialized content. Known names get their live
                    // content, caption and icon, and anything else is cancelled and dropped.
                    string? name = e.Model.ContentId;
                    if ( name is not null && _bars.TryGetValue( name, out Bar bar ) )
                    {
                        e.Content = bar.Content;
                        e.Model.Title = bar.Caption;
                        e.Model.IconSource = bar.Icon;
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                };
                serializer.Deserialize( path );
                return true;
            }
            catch ( Exception error )
            {
                // Any failure is only traced and reported as false, so the caller falls back.
                ExceptionSuspicious.WriteLine( $"Dock layout {path} is not read: {error}" );
                return false;
            }
        }

        private bool Import( string legacyPath )
        {
            try
            {
                // Convert receives the homes, a lookup from caption to a new panel, and the
                // manager's DPI.
                _manager.Layout = LegacyDockLayout.Convert(
                    XDocument.Load( legacyPath ),
                    _homes,
                    PanelWithCaption,
                    VisualTreeHelper.GetDpi( _manager ) );
                return true;
            }
            catch ( Exception error ) when ( error is XmlException or IOException
                or UnauthorizedAccessException or FormatException or OverflowException or ArgumentException )
            {
                ExceptionSuspicious.WriteLine( $"Legacy dock layout {legacyPath} is not read: {error.Message}" );
                return false;
            }
        }

        // Испорченный макет отбрасывается и перезаписывается на выходе.
        private static void Delete( string path )
        {
            try
            {
                File.Delete( path );
            }
            catch ( IOException error )
            {
                // A failed delete is only traced.
                ExceptionSuspicious.WriteLine( $"Dock layout {path} is not deleted: {error.Message}" );
            }
            catch ( UnauthorizedAccessException error )
            {
                ExceptionSuspicious.WriteLine( $"Dock layout {path} is not deleted: {error.Message}" );
            }
        }

        private ViewTabs TakeViewTabs()
        {
            // The list is materialized before the root is replaced, so the tab objects outlive
            // their old layout.
            ImmutableArray<LayoutDocument> tabs = _manager.Layout.Descendents().OfType<LayoutDocument>().ToImmutableArray();
            // The active tab is preferred and otherwise the selected one. Its active flag is kept
            // in active and cleared, and PutViewTabs restores it.
            LayoutDocument? front = tabs.FirstOrDefault( tab => tab.IsActive ) ?? tabs.FirstOrDefault( tab => tab.IsSelected );
            bool active = front?.IsActive == true;
            if ( front is not null )
            {
                front.IsActive = false;
            }
            return new ViewTabs( tabs, front, active );
        }

        private void PutViewTabs( ViewTabs views )
        {
            if ( views.Tabs.IsEmpty )
            {
                return;
            }
            // Tabs still inside the current root are skipped. For example, when LoadLayout
            // restores nothing, the root is not replaced and the tabs were never removed.
            ImmutableArray<LayoutDocument> kept = views.Tabs.Where( tab => tab.Root != _manager.Layout ).ToImmutableArray();
            if ( !kept.IsEmpty )
            {
                // Tabs go into the first document pane. If there is none, a new pane is appended
                // to the root panel.
                LayoutDocumentPane pane = _manager.Layout.Descendents().OfType<LayoutDocumentPane>().FirstOrDefault();
                if ( pane is null )
                {
                    pane = new LayoutDocumentPane();
                    _manager.Layout.RootPanel.Children.Add( pane );
                }
                foreach ( LayoutDocument tab in kept )
                {
                    pane.Children.Add( tab );
                }
            }
            // Выбранная включается последней: активной можно сделать лишь ту, что уже в раскладке.
            if ( views.Front is not null )
            {
                views.Front.IsSelected = true;
                views.Front.IsActive = views.Active;
            }
        }

        private void AddMissingBars()
        {
            // ToList fixes the set of missing names before any panel is added.
            foreach ( string name in _bars.Keys.Where( name => Find( name ) is null ).ToList() )
            {
                AddHidden( name );
            }
        }

        /// <summary>
        /// Закрывает панель, но помнит, куда положить — первый запуск не хранит ничего и
        /// посадит её туда же. Без домов пользователь, открывший и закрывший панель, потерял
        /// бы её навсегда.
        /// </summary>
        private void AddHidden( string name )
        {
            LayoutAnchorable content = NewPanel( name );
            // The panel is placed at its home before it is hidden, so a later Show returns it to
            // that side.
            _homes.PlaceAtHome( _manager.Layout, content );
            content.Hide();
        }

        private LayoutAnchorable? PanelWithCaption( string caption )
        {
            // If no caption matches, the default pair has a null key and the result is null. If
            // several captions match, the first in dictionary order wins.
            string? name = _bars.FirstOrDefault( pair => pair.Value.Caption == caption ).Key;
            return name is null ? null : NewPanel( name );
        }

        private LayoutAnchorable NewPanel( string name )
        {
            // Throws for an unregistered name. Callers pass only keys of _bars.
            Bar bar = _bars[ name ];
            return new LayoutAnchorable
            {
                ContentId = name,
                Title = bar.Caption,
                IconSource = bar.Icon,
                Content = bar.Content,
            };
        }

        private LayoutAnchorable? Find( string name )
        {
            // Searches the whole current root and returns the first panel with this ContentId.
            return _manager.Layout.Descendents().OfType<LayoutAnchorable>().FirstOrDefault( panel => panel.ContentId == name );
        }

        private void AttachFloatingWindows()
        {
            foreach ( LayoutFloatingWindowControl window in _manager.FloatingWindows )
            {
                FloatingWindowMessages.Attach( window );
            }
        }

        private void Track( LayoutRoot root )
        {
            // Homes are re-remembered on every update of this root and once immediately.
            root.Updated += ( _, _ ) => _homes.Remember( root );
            _homes.Remember( root );
        }

        /// <summary>
        /// Names not listed here, and a null name, dock to the right.
        /// </summary>
        private static readonly ConstantDictionary<string, AnchorSide> DefaultSides = ConstantDictionary.Create(
            ( "Solution Explorer", AnchorSide.Left ),
            ( "Output", AnchorSide.Bottom ) );

        /// <summary>
        /// The side a bar docks to until the user moves it: the explorer left, the output at the
        /// bottom, every other bar (the properties among them) right.
        /// </summary>
        private static AnchorSide DefaultSide( string name )
        {
            return name != null && DefaultSides.TryGetValue( name, out var side ) ? side : AnchorSide.Right;
        }

        /// <summary>
        /// Icon may be null and is passed as it is to IconSource.
        /// </summary>
        private sealed record Bar( object Content, string Caption, ImageSource? Icon );

        /// <summary>
        /// Front is the tab shown before the layout change, and Active records whether it held
        /// focus.
        /// </summary>
        private sealed record ViewTabs( ImmutableArray<LayoutDocument> Tabs, LayoutDocument? Front, bool Active );
    }
}
