/*
 * Handles the two buttons of a rating prompt. Both store "Rate" = 1 in PlayerPrefs and close the
 * prompt through ManagerInGame, and RateApp also opens the Android store page.
 */
using UnityEngine;

public class RateThisApp : MonoBehaviour
{
    string rateURL;
    string androidURL = "market://details?id=com.Dravizo.Wingsnmines";    
    string iosURL = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID/";

    public void RateApp()
    {
        PlayerPrefs.SetInt("Rate", 1);

        rateURL = androidURL;
        Application.OpenURL(rateURL);
        ManagerInGame.self.CloseRatePopUp();
    }

    public void NoThanks()
    {
        PlayerPrefs.SetInt("Rate", 1);
        ManagerInGame.self.CloseRatePopUp();
    }
}
