using UnityEngine;

namespace TALDEVIO
{
    // The common base of the game's own components.
    public class QGMonobehaviour : MonoBehaviour
    {
    }
}
