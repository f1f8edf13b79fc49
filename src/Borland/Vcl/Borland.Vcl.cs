/*
 * Declares VCL helper types, including TSoundexLength, a uint enum marked as a subrange.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
namespace Borland.Vcl {
	[StructLayout(LayoutKind.Auto)]
	internal struct CodePageHolder {
		public _cpinfo AnsiCPInfo;
	}
	internal struct _cpinfo {
	}
	public delegate bool TCompareTextProc(string AText, string AOther);
	[TSubrange]
	[TUInt32Subrange(1, 2147483647, typeof(uint))]
	public enum TSoundexLength : uint {
		MinValue = 1u,
		/// <summary>
		/// 2147483647 equals int.MaxValue and matches the attribute's upper bound.
		/// </summary>
		MaxValue = 2147483647u
	}
}
