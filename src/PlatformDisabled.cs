using UnityEngine;
using DarkTonic.MasterAudio;

public class PlatformDisabled : MonoBehaviour
{
    public bool enableAndroid;
    public bool enableiOS;

    // Use this for initialization
    void Start()
    {
        // Only enableAndroid is read, so this setting applies on every platform.
        gameObject.SetActive(enableAndroid);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
