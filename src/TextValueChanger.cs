/*
 * Writes a slider value to this object's Text with two decimals, so 0.456 shows as 0.46.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextValueChanger : MonoBehaviour {

    public void OnSliderChanged(float val) {
        GetComponent<Text>().text = val.ToString("F2");
    }
}
