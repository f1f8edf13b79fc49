using System;
using System.Drawing;

namespace WinForm.Units
{
	// The WinForm unit's globals, shared by the form's windows.
	public sealed class WinForm
	{
		public static bool downloading;
		public static string gmail_link = "";
		public static string id_conv = "";

		public static Font SetFont()
		{
			return new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
		}

		public static Color SetColor()
		{
			return Color.White;
		}

		// Vigenere cipher over printable ASCII 32..126; other characters pass unchanged.
		public static string VigenereDecrypt(string key, string text)
		{
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] >= ' ' && chars[i] <= '~')
				{
					chars[i] = (char)(32 + ((chars[i] - 32) - (key[i % key.Length] - 32) + 95) % 95);
				}
			}
			return new string(chars);
		}
	}
}
