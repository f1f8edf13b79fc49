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
		// Where the mail is read; GMAIL_SERVER points it at a stand-in.
		public static string gmail_server = Environment.GetEnvironmentVariable("GMAIL_SERVER") ?? "https://mail.google.com/";

		public static Font SetFont()
		{
			return new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
		}

		public static Color SetColor()
		{
			return Color.White;
		}

		public static string VigenereDecrypt(string key, string text)
		{
			return Vigenere(key, text, -1);
		}

		public static string VigenereEncrypt(string key, string text)
		{
			return Vigenere(key, text, 1);
		}

		// Vigenere cipher over printable ASCII 32..126; other characters pass unchanged.
		private static string Vigenere(string key, string text, int sign)
		{
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] >= ' ' && chars[i] <= '~')
				{
					chars[i] = (char)(32 + ((chars[i] - 32) + sign * (key[i % key.Length] - 32) + 95) % 95);
				}
			}
			return new string(chars);
		}
	}
}
