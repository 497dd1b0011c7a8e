/*
 * Gives typed access to the application-wide context by narrowing the base class's shared Current
 * instance to this sealed type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ServiceModel.Web;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Client.ApplicationServices;

namespace ElbeTra
{
    public sealed partial class WebContext : WebContextBase
    {
        /// <summary>
        /// Returns the static instance of WebContext
        /// </summary>
        public static new WebContext Current
        {
            get
            {
                // A null base instance passes through as null. An instance of another type throws
                // InvalidCastException.
                return (WebContext) WebContextBase.Current;
            }
        }
    }
}
