using UnityEngine;

/// <summary>
/// Turns the roster ratings of the player on the court into speeds and success chances.
/// </summary>
public class PlayerRatingAnalyzer
{
	private PlayerController player;

	/// <summary>
	/// Set by BSGameManager when it puts a roster player on this court player.
	/// </summary>
	public BasketPlayer basketPlayer;

	public PlayerRatingValue speed;
	public PlayerRatingValue shoot;
	public PlayerRatingValue dunk;
	public PlayerRatingValue pass;
	public PlayerRatingValue dribble;
	public PlayerRatingValue steal;
	public PlayerRatingValue block;

	public PlayerRatingAnalyzer(PlayerController player)
	{
		this.player = player;
		speed = new PlayerRatingValue(this, p => p.speed);
		shoot = new PlayerRatingValue(this, p => p.threePoints);
		dunk = new PlayerRatingValue(this, p => p.dunk);
		pass = new PlayerRatingValue(this, p => p.pass);
		dribble = new PlayerRatingValue(this, p => p.dribble);
		steal = new PlayerRatingValue(this, p => p.steal);
		block = new PlayerRatingValue(this, p => p.block);
	}

	/// <summary>
	/// The base speed scaled from 85% (speed 0) to 115% (speed 100).
	/// </summary>
	public float GetMoveSpeed()
	{
		return player.moveSpeed * (0.85f + 0.3f * speed.GetValue());
	}

	/// <summary>
	/// Extra speed while a gather-step boost runs: up to 3 units/s, more for good dribblers, fading
	/// over the boost's last second.
	/// </summary>
	public float GetSpeedBoost(float remainingBoostTime)
	{
		if (remainingBoostTime <= 0f)
		{
			return 0f;
		}
		return 3f * Mathf.Min(remainingBoostTime, 1f) * (0.5f + 0.5f * dribble.GetValue());
	}

	public bool isBlockSuccess()
	{
		return Random.value < 0.2f + 0.5f * block.GetValue();
	}

	/// <summary>
	/// Extra knockback seconds (0 to 0.5): the pusher's speed and dunk power against the target's block.
	/// </summary>
	public float GetPushStrength(PlayerController target)
	{
		float power = (speed.GetValue() + dunk.GetValue()) * 0.5f;
		return Mathf.Clamp01(0.5f + (power - target.rating.block.GetValue()) * 0.5f) * 0.5f;
	}
}
