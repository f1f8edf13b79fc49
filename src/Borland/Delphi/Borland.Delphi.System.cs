using System;
using System.Runtime.InteropServices;
using System.Reflection;
namespace Borland.Delphi {
	public interface IFreeNotify {
		void BeforeFree();
	}
	public interface IProxySystemSupport {
		/// <summary>
		/// Returns true when a member named AName is found, passing it back through ACode.
		/// </summary>
		bool GetMethodAddress([TAliasType(typeof(b))] b AClass, [In] string AName, out MemberInfo ACode);
	}
	/// <summary>
	/// Callback taking the instance being freed.
	/// </summary>
	public delegate void TVCLFreeNotify(object AInstance);
	public delegate string TVCLGetClassName(Type AType, string ASuggestedName);
	public delegate void TVCLInitLocaleOverride();
	public delegate void _FinalizeHandler();
}
