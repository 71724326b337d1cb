// Stand-in for the engine's assertion namespace, which src/ only names in a using.
namespace UnityEngine.Assertions {
	public static class Assert {
	}
}
