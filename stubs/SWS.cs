// Stand-in for the waypoint system store asset (SWS): a path, and the mover that the scripts
// enable and hand a path to. Nothing moves; show prints the mover's state.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
    }
}
