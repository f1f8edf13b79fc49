/*
 * Declares the Delphi runtime support types: a pre-free notification interface, a method-lookup
 * interface, callback delegates, an empty class-reference type, and attributes that tag parameters
 * and enums with alias or subrange metadata.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
namespace Borland.Delphi {
	public interface IFreeNotify {
		void BeforeFree();
	}
	public interface IProxySystemSupport {
		/// <summary>
		/// Results come back through the bool return and the out ACode member, and the attribute
		/// tags AClass with the TClass alias type.
		/// </summary>
		bool GetMethodAddress([TAliasType(typeof(TClass))] TClass AClass, [In] string AName, out MemberInfo ACode);
	}
	public delegate void TVCLFreeNotify(object AInstance);
	public delegate string TVCLGetClassName(Type AType, string ASuggestedName);
	public delegate void TVCLInitLocaleOverride();
	public delegate void _FinalizeHandler();
	public class TClass {
	}
	public class TAliasTypeAttribute : Attribute {
		public TAliasTypeAttribute(Type AType) {
		}
	}
	public class TSubrangeAttribute : Attribute {
	}
	public class TUInt32SubrangeAttribute : Attribute {
		/// <summary>
		/// The constructor stores none of its arguments, so the bounds are visible only as
		/// attribute constructor data through reflection.
		/// </summary>
		public TUInt32SubrangeAttribute(uint AMinValue, uint AMaxValue, Type AType) {
		}
	}
}
namespace Borland.Delphi.Units {
	public sealed class System {
	}
}
