// Stands in for the Silverlight-only members of System.Windows.Application: RootVisual, Host and
// the UnhandledException event (with ApplicationUnhandledExceptionEventArgs), as C# 14 extension
// members on WPF's Application.
using System.Windows.Interop;
using System.Windows.Threading;

namespace System.Windows
{
    public static class ApplicationExtensions
    {
        private static UIElement _rootVisual;

        extension(Application app)
        {
            /// <summary>
            /// The application's main element. Setting it shows it as the content of the main
            /// window, creating and showing that window when the application has none.
            /// </summary>
            public UIElement RootVisual
            {
                get
                {
                    if (_rootVisual != null)
                        return _rootVisual;

                    return app.MainWindow != null ? app.MainWindow.Content as UIElement : null;
                }
                set
                {
                    _rootVisual = value;

                    Window window = app.MainWindow;
                    if (window == null)
                    {
                        window = new Window();
                        app.MainWindow = window;
                        window.Content = value;
                        window.Show();
                    }
                    else
                    {
                        window.Content = value;
                    }
                }
            }

            /// <summary>
            /// The host of the application: its content area is the main window's client area.
            /// </summary>
            public SilverlightHost Host
            {
                get { return new SilverlightHost(app); }
            }

            /// <summary>
            /// Unhandled exceptions of the UI thread (WPF's DispatcherUnhandledException); a handler
            /// that sets Handled keeps the application running. C# has no extension events: a
            /// handler is added by `UnhandledException += handler`, whose + subscribes it; the set
            /// that += ends with has nothing left to do.
            /// </summary>
            public ApplicationUnhandledExceptionEvent UnhandledException
            {
                get { return new ApplicationUnhandledExceptionEvent(app); }
                set { }
            }
        }

        extension(Dispatcher dispatcher)
        {
            /// <summary>
            /// Runs the action later on the dispatcher's thread.
            /// </summary>
            public DispatcherOperation BeginInvoke(Action action)
            {
                return dispatcher.BeginInvoke(action, new object[0]);
            }
        }
    }

    /// <summary>
    /// The UnhandledException event of an application: handlers are added with +=.
    /// </summary>
    public sealed class ApplicationUnhandledExceptionEvent
    {
        private readonly Application _app;

        internal ApplicationUnhandledExceptionEvent(Application app)
        {
            _app = app;
        }

        public static ApplicationUnhandledExceptionEvent operator +(ApplicationUnhandledExceptionEvent e, EventHandler<ApplicationUnhandledExceptionEventArgs> handler)
        {
            if (handler != null)
                e.Subscribe(handler);

            return e;
        }

        private void Subscribe(EventHandler<ApplicationUnhandledExceptionEventArgs> handler)
        {
            _app.DispatcherUnhandledException += (sender, e) =>
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(e.Exception, e.Handled);
                handler(sender, args);
                e.Handled = args.Handled;
            };
        }
    }

    /// <summary>
    /// Data of the application's UnhandledException event.
    /// </summary>
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            this.ExceptionObject = ex;
            this.Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }
}

namespace System.Windows.Interop
{
    /// <summary>
    /// Stands in for Silverlight's SilverlightHost: the host of the application.
    /// </summary>
    public class SilverlightHost
    {
        internal SilverlightHost(Application app)
        {
            this.Content = new Content(app);
        }

        public Content Content { get; private set; }
    }

    /// <summary>
    /// Stands in for Silverlight's Content: the size of the area the application shows in, here the
    /// client area of the main window (or the root element when there is no window).
    /// </summary>
    public class Content
    {
        private readonly Application _app;

        internal Content(Application app)
        {
            _app = app;
        }

        public double ActualWidth
        {
            get { return this.Area != null ? this.Area.ActualWidth : 0; }
        }

        public double ActualHeight
        {
            get { return this.Area != null ? this.Area.ActualHeight : 0; }
        }

        private FrameworkElement Area
        {
            get
            {
                Window window = _app.MainWindow;
                if (window != null && window.Content is FrameworkElement)
                    return (FrameworkElement)window.Content;

                return _app.RootVisual as FrameworkElement;
            }
        }
    }
}
