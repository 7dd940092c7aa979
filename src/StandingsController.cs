/*
 * A MonoBehaviour with no members and no Unity messages.
 */
using UnityEngine;

public class StandingsController : MonoBehaviour
{
}
