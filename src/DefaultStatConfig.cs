/*
 * ScriptableObject asset holding one default PlayerStat block per basketball position. Each block
 * has eight float ratings, and no range is enforced on them.
 */
using UnityEngine;

[System.Serializable]
public class DefaultStatConfig : ScriptableObject
{
	public PlayerStat center;
	public PlayerStat powerForward;
	public PlayerStat smallForward;
	public PlayerStat shootingGuard;
	public PlayerStat pointGuard;
}

[System.Serializable]
public class PlayerStat
{
	public float speed;
	public float dunk;
	public float threePoints;
	public float pass;
	public float dribble;
	public float steal;
	public float block;
	public float rebound;
}
