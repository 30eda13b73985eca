// Stand-in for LoopVerticalScrollRect (UnityEngine.UI, from an outside list-control library): it
// only counts how often its cells were refreshed. It draws nothing.
namespace UnityEngine.UI
{
    public class LoopVerticalScrollRect : MonoBehaviour
    {
        public int refreshes { get; private set; }

        public void RefreshCells() => refreshes++;
    }
}
