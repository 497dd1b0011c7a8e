/*
 * Gathers resource-key names as string constants and passes any key lookup through to global
 * SR.GetString, so callers share one spelling of each key.
 */
namespace Infragistics.Olap
{
    public static class OlapResources
    {
        public const string NotSupportedObjectTypeStringConstant = "NotSupportedObjectType";

        public const string MissingConstructorStringConstant = "MissingConstructor";

        public const string ClassRequiredStringConstant = "ClassRequired";

        public const string WrongCubeStringConstant = "WrongCube";

        public static string GetString(string resourceName)
        {
            return global::SR.GetString(resourceName);
        }
    }
}
