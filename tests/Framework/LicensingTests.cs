/*
 * Checks that license validation refuses a control type marked with the library's license
 * provider, both when no key is found and when the license context supplies an invented one. The
 * second test swaps the process-wide LicenseManager.CurrentContext and restores it in finally.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Infragistics.Windows.Licensing;
using Xunit;

namespace Tests.Framework
{
    public class LicensingTests
    {
        [LicenseProvider(typeof(UltraLicenseProvider))]
        [UltraLicense("XamPivotDataSelector", UltraLicenseAttribute.WpfProductType.XamPivotDataSelector)]
        private sealed class LicensedControl
        {
        }

        /// <summary>
        /// Returns the same invented key for every type, so validation finds a key but must still
        /// reject it.
        /// </summary>
        private sealed class ContextWithKey : LicenseContext
        {
            public override string GetSavedLicenseKey(Type type, Assembly resourceAssembly)
            {
                return "made-up key";
            }
        }

        [Fact]
        public void Without_a_licence_key_the_control_is_refused()
        {
            LicensedControl control = new LicensedControl();

            Assert.Throws<LicenseException>(() => Infragistics.Windows.Utilities.ValidateLicense(typeof(LicensedControl), control));
        }

        [Fact]
        public void A_made_up_licence_key_is_refused_too()
        {
            LicenseContext context = LicenseManager.CurrentContext;
            LicenseManager.CurrentContext = new ContextWithKey();
            try
            {
                Assert.Throws<LicenseException>(() => Infragistics.Windows.Utilities.ValidateLicense(typeof(LicensedControl), new LicensedControl()));
            }
            finally
            {
                LicenseManager.CurrentContext = context;
            }
        }
    }
}
