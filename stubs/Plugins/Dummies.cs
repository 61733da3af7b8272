// Stand-in for DOTween and UnityEngine.Profiling (not the real ones): one empty placeholder each, as the scripts import these namespaces but use none of their types.
namespace DG.Tweening {
	public class DOTween { }
}

namespace UnityEngine.Profiling {
	public sealed class Profiler { Profiler() { } }
}
