using System.ComponentModel;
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

        [Fact]
        public void Without_a_licence_key_the_control_is_refused()
        {
            LicensedControl control = new LicensedControl();

            Assert.Throws<LicenseException>(() => Infragistics.Windows.Utilities.ValidateLicense(typeof(LicensedControl), control));
        }
    }
}
