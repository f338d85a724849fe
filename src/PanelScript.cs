/*
 * Shows the ad consent panel, passes the choice to HeyzapAds.SetGdprConsent and stores it in the
 * LoadPanel key. On start, a stored 1 skips the panel and a 2 shows it again. Any other value, as
 * on a first run, leaves both objects as the scene set them.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.UI;

public class PanelScript : MonoBehaviour
{
    public GameObject mainscript;
    public GameObject startPanel;
    bool isGdprConsentGiven = false;
    void Start()
    {
        if (PlayerPrefs.GetInt("LoadPanel") == 1)
        {
            mainscript.SetActive(true);
            startPanel.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("LoadPanel") == 2)
        {
            startPanel.SetActive(true);
          
        }
        
    }
    public void Yes()
    {
        mainscript.SetActive(true);
        startPanel.SetActive(false);
        isGdprConsentGiven = true;
        HeyzapAds.SetGdprConsent(isGdprConsentGiven);
        PlayerPrefs.SetInt("LoadPanel", 1);
    
    }
    public void NO()
    {
        mainscript.SetActive(true);
        startPanel.SetActive(false);
        isGdprConsentGiven = false;
        HeyzapAds.SetGdprConsent(isGdprConsentGiven);
        PlayerPrefs.SetInt("LoadPanel", 2);
    }
}
