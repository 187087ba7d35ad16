// Stand-in for the UnityScript runtime library: the one builtin the game calls.
namespace UnityScript.Lang
{
	public class UnityBuiltins
	{
		// The integer part of the value.
		public static int parseInt(float value)
		{
			return (int)value;
		}
	}
}
