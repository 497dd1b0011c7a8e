// Stands in for the maker's licensing of its licensed controls (its licence provider and the licence
// keys a licensed build carries), which can't be had here. The stand-in always refuses: no key, saved
// in the licence context or not, gets a licence, so ValidateLicense throws LicenseException.
using System;
using System.ComponentModel;

namespace Infragistics.Windows.Licensing
{
    /// <summary>
    /// The licence provider of the licensed controls. It grants no licence, so
    /// <see cref="LicenseManager.Validate(Type, object)"/> refuses the control.
    /// </summary>
    public class UltraLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            return null;
        }
    }

    /// <summary>
    /// Names the product a licensed control belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class UltraLicenseAttribute : Attribute
    {
        public UltraLicenseAttribute(string productName, WpfProductType productType)
        {
            this.ProductName = productName;
            this.ProductType = productType;
        }

        public string ProductName { get; private set; }

        public WpfProductType ProductType { get; private set; }

        /// <summary>
        /// The licensed products.
        /// </summary>
        public enum WpfProductType
        {
            XamPivotDataSelector
        }
    }
}

namespace Infragistics.Windows
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Helpers of the licensed controls.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Checks the licence of a control through the provider its LicenseProvider attribute names;
        /// throws <see cref="LicenseException"/> when no licence is granted.
        /// </summary>
        public static void ValidateLicense(Type type, object instance)
        {
            LicenseManager.Validate(type, instance);
        }
    }
}
