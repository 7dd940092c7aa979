using UnityEngine;
using UnityEngine.UI;

public class SampleScript : MonoBehaviour {

    [SerializeField]
    private Text text;

    AndroidPermission androidPermission;

    public void RequestPermission(){

        //You can also use the AndroidPermission.READ_EXTERNAL_STORAGE parameter
        //once you need to get permission to read from files on devices
        //where somehow previous READ_PHONE_STATE permission may be not granted before the new READ_EXTERNAL_STORAGE
        //if you want to read files
        androidPermission = AndroidPermission.READ_PHONE_STATE;

        // If the permission is already granted, the request and both callbacks are skipped.
        if(UniAndroidPermission.IsPermitted(androidPermission)){
            text.text = androidPermission.ToString() + " is already permitted!!";

        }else{
            // The first delegate runs on grant and the second on refusal. Both read the field when
            // they run, not when they are created.
            UniAndroidPermission.RequestPremission(androidPermission,
                delegate(){
                    text.text = androidPermission.ToString() + " is permitted NOW!!";
                },
                delegate(){
                    text.text = androidPermission.ToString() + " id NOT permitted...";
                });
        }
    }  
}
