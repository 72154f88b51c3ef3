/*
 * Hooks its Button's click to open rateus_url through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUs_Invoke : MonoBehaviour {
    public string rateus_url = "https://itunes.apple.com/app/idYOUR_APP_ID?mt=8";
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(OpenRateUsURL);
    }

 public void OpenRateUsURL()
    {
        Application.OpenURL(rateus_url);
        print("OpenRateUsURL Invoked");

    }
   
}
