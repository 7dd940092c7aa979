/*
 * Click handler that deactivates the assigned target object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableButton : MonoBehaviour
{

    public GameObject target;

	public void OnClick()
    {
        target.SetActive(false);
    }
    
}
