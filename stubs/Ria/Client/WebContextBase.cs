// Stand-in for WCF RIA Services (client application services): WebContextBase, the application's
// context; the one created (the app registers it at start) becomes Current.
using System;

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        private static WebContextBase current;

        protected WebContextBase()
        {
            current = this;
        }

        public static WebContextBase Current =>
            current ?? throw new InvalidOperationException("There is no current WebContext: create one when the application starts.");
    }
}
