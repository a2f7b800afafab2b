// Stand-in for the UnityScript runtime (Boo.Lang) that code converted from UnityScript calls.
namespace Boo.Lang { }

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Null-safe equality, by value.
		public static bool EqualityOperator(object lhs, object rhs) { return lhs == null ? rhs == null : lhs.Equals(rhs); }
		public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }
		public static string op_Addition(object lhs, string rhs) { return string.Concat(lhs, rhs); }
	}
}
