// Stand-in for the outside numeric editor XamNumericEditor that 007's volume chart view reads its
// record count from; nothing in this project defines it. A text box whose Value is the number typed
// (null while the text is empty or not a number).
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Windows.Editors")]

namespace Infragistics.Windows.Editors
{
    public class XamNumericEditor : TextBox
    {
        public object Value
        {
            get
            {
                decimal value;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : null;
            }
        }
    }
}
