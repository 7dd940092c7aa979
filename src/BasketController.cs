using UnityEngine;

/// <summary>
/// One ring. basketTransform is the hoop centre; fixedBasketPosition keeps where it stood at start,
/// since the rim itself may sway. The net and rim reactions and the electrified glow are animator
/// triggers and an effect object.
/// </summary>
public class BasketController : MonoBehaviour
{
	public Transform basketTransform;
	public Transform boardEdgeTransform;
	public Vector3 fixedBasketPosition;
	public Animator animator;
	public GameObject lightning;

	void Awake()
	{
		fixedBasketPosition = basketTransform.position;
	}

	public void Shoot()
	{
		animator.SetTrigger("Shoot");
	}

	public void Dunked()
	{
		animator.SetTrigger("Dunked");
	}

	public void Missed()
	{
		animator.SetTrigger("Missed");
	}

	public void EnableLightning(bool isEnabled)
	{
		lightning.SetActive(isEnabled);
	}
}
