/*
 * Throws a UnityException on a false assertion; calls are compiled only in editor builds.
 */
using System.Diagnostics;
namespace Freaky.Unity
{
	public class Assert{
		[Conditional("UNITY_EDITOR")]
		public static void Test(bool assertion, string message){
			if (!assertion){
				throw new UnityEngine.UnityException(message);
			}
		}
	}
}
