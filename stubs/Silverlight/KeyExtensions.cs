// Stands in for Silverlight's Key.Ctrl (either Control key) as a C# 14 static extension member on
// WPF's Key, which names the two keys apart: Key.Ctrl is the left one, the one WPF reports for
// the usual Control key.
namespace System.Windows.Input
{
    public static class KeyExtensions
    {
        extension(Key)
        {
            public static Key Ctrl
            {
                get { return Key.LeftCtrl; }
            }
        }
    }
}
