// Stand-in for the Boo language's runtime helpers (Boo.Lang.Runtime), which scripts converted from
// Boo call; no registry serves Boo.Lang.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Boo's equality: null equals only null, so a number never equals null.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			return lhs == null || rhs == null ? lhs == rhs : lhs.Equals(rhs);
		}
	}
}
