using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A measure of the court (a distance) that can also be read as it was a moment ago, as a player
/// reacting late would see it. Samples are taken when read, once a frame, and kept for a second.
/// </summary>
public class PlayerSituationValue
{
	const float HISTORY_SECONDS = 1f;

	private Func<float> measure;
	private List<float> times = new List<float>();
	private List<float> values = new List<float>();
	private int lastFrame = -1;

	public PlayerSituationValue(Func<float> measure)
	{
		this.measure = measure;
	}

	public float GetValue()
	{
		return GetValue(0f);
	}

	public float GetValue(float delaySeconds)
	{
		float now = Time.time;
		float current = measure();
		if (Time.frameCount != lastFrame)
		{
			lastFrame = Time.frameCount;
			times.Add(now);
			values.Add(current);
			while (times.Count > 1 && times[0] < now - HISTORY_SECONDS)
			{
				times.RemoveAt(0);
				values.RemoveAt(0);
			}
		}
		if (delaySeconds <= 0f)
		{
			return current;
		}
		// The newest sample at least delaySeconds old, or the oldest kept.
		for (int i = times.Count - 1; i >= 0; i--)
		{
			if (times[i] <= now - delaySeconds)
			{
				return values[i];
			}
		}
		return values[0];
	}
}
