using UnityEngine;
using DarkTonic.MasterAudio;

public class PlatformDisabled : MonoBehaviour
{
    public bool enableAndroid;
    public bool enableiOS;

    // Use this for initialization
    void Start()
    {
        // iOS reads enableiOS; every other platform reads enableAndroid.
        gameObject.SetActive(Application.platform == RuntimePlatform.IPhonePlayer ? enableiOS : enableAndroid);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
