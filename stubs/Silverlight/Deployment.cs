// Stands in for Silverlight's System.Windows.Deployment: Deployment.Current, whose Dispatcher is
// the application's UI dispatcher.
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class Deployment : DependencyObject
    {
        private static Deployment _current;

        private Deployment()
        {
        }

        /// <summary>
        /// Gets the deployment of the running application, created on the thread of the application
        /// (or of the first caller when there is none).
        /// </summary>
        public static Deployment Current
        {
            get
            {
                if (_current == null)
                {
                    Application app = Application.Current;
                    _current = app != null ? app.Dispatcher.Invoke(new Func<Deployment>(() => new Deployment())) : new Deployment();
                }

                return _current;
            }
        }
    }
}
