/*
 * Keeps an integer balance stored as value XOR (mask + 1975), with a fresh random mask on every
 * write, and decodes it on each read. The constructor seeds it with the default amount. Spend
 * deducts only when affordable, and Earn adds and then caps at max. OnValueChanged fires on each
 * write, and OnValueEarned fires once per Earn.
 */
using UnityEngine;

using System;

[Serializable]
public class Currency
{
    int max;
    int defaultAmount;

	int baseAmount;
	int mask;

    public Currency(int _defaultAmount = 100, int _max = 100)
    {
        max = _max;
        defaultAmount = _defaultAmount;
        amount = defaultAmount;
    }


    public event Action<int> OnValueEarned;
    public event Action OnValueChanged;

	private int amount
	{
		set {
			mask = UnityEngine.Random.Range(1000, 10000);
			// The + binds before ^, so the getter's identical expression undoes this.
			baseAmount = value ^ mask + 1975;
			if (OnValueChanged != null)
				OnValueChanged();
		}
		get { 
			// A zero mask, as LoadRaw may set, returns baseAmount as stored.
			if(mask != 0) { return baseAmount ^ mask + 1975; }
			return baseAmount;
		}
	}

	public void LoadRaw(int _baseAmount, int _mask)
	{
		baseAmount = _baseAmount;
		mask = _mask;
		if (OnValueChanged != null)
			OnValueChanged();
	}

    public void Reset()
    {
        amount = defaultAmount;
    }

    public int GetMask() { return mask; }

    public int GetAmount() { return amount; }

    public bool CanAfford(int value) { return amount >= value; }

    /// <summary>
    /// Deducts the value only when the player can afford it; returns whether it was spent.
    /// </summary>
    public bool Spend(int value)
    {
        if (!CanAfford(value)) return false;
        amount -= value;
        return true;
    }

    public void Earn(int value)
    {
        amount += value;

        if (amount > max)
            amount = max;

        if (OnValueEarned != null)
            OnValueEarned(value);
    }
}
