using System;
using System.Globalization;

namespace Infragistics.Controls.Menus
{
	 
	internal static class Utilities
	{
		/// <summary>
		/// Returns the first letter or digit after an underscore, upper-cased under a given
		/// culture, or '\0' when there is none.
		/// </summary>
		internal static Char GetFirstMnemonicChar(String text, CultureInfo culture)
		{
            if (text == null || text.Length == 0)
            {
                return '\0';
            }

            Int32 firstIndex = text.IndexOf('_');
			if (firstIndex < 0)
			{
				return '\0';
			}

            // The character after an underscore must be a letter or a digit
            // to be a valid mnemonic for a Menu commandbar item.
            while (firstIndex < text.Length - 1)
			{
				Char mnemonic = text[firstIndex + 1];
				if (Char.IsLetterOrDigit(mnemonic))
				{
					if (culture != null)
						return Char.ToUpper(mnemonic, culture);
					else
						return mnemonic;
				}

                // Searching from firstIndex + 2 skips the character just tested, so "a__b_c"
                // yields 'c'.
                Int32 nextIndex = text.IndexOf('_', firstIndex + 2);
				if (nextIndex <= firstIndex)
				{
					break;
				}

                firstIndex = nextIndex;
			}

			return '\0';
		}
	}
}
