namespace ElbeTra {
    using System.Windows;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Ink;
    /// <summary>
    /// Provides context information about the environment in which an
    /// application is running and information about the current user.
    /// </summary>
    public sealed class WebContext : System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase {
        
        public WebContext() {
        }
        
        /// <summary>
        /// Gets or sets the <see cref="T:ElbeTra.WebContext"/>
        /// object for the current application.
        /// </summary>
        public static ElbeTra.WebContext Current {
            get {
                return ((ElbeTra.WebContext)(System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase.Current));
            }
        }
    }
}
