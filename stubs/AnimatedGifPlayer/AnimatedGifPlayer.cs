// Stands in for OldMoatGames' AnimatedGifPlayer: keeps the file name; Init loads and plays nothing.
using UnityEngine;

namespace OldMoatGames
{
	public class AnimatedGifPlayer : MonoBehaviour
	{
		public string FileName;

		public void Init() { }
	}
}
