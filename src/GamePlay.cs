/*
 * Runs the in-level controls: it shows the day banner from the saved "lose" count, swaps two
 * lights every two seconds, and answers UI buttons for taking the key and batteries, opening the
 * last door, pausing, restarting and leaving. Navdestination raises "lose" on each catch, so the
 * banner number grows with each failed attempt. Pause and AttackTrigger freeze play by setting
 * Time.timeScale to 0, so every button that resumes or loads a scene sets it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Heyzap;

public class GamePlay : MonoBehaviour
{
    public Text dayl;
    public GameObject dayttext;
    public GameObject Inventory_Screen;
    bool Active;
    //Key Scale
    public GameObject Key;
    public GameObject Keybtn;
    public GameObject keytrigger;
    //Escape Door
    public GameObject EscapeDoorTrigger;
    public GameObject Door;
    public GameObject DoorTrigger;
    public GameObject Doorbtn;
    //Lights
    public GameObject[] Lights;
    //Battery
    public GameObject Battery1;
    public GameObject Battery2;
    public GameObject Battery3;
    public GameObject Battery4;
    public GameObject Batterybtn1;
    public GameObject Batterybtn2;
    public GameObject Batterybtn3;
    public GameObject Batterybtn4;
   
    //Pause Screen
    public GameObject Pause_Screen;
   
   
    //Lights On of
    public bool Once = false;

    private void Start()
    {
        // A missing key reads as 0, so the first run stores 2, which makes the loop below run once
        // and show Day1.
        if (PlayerPrefs.GetInt("lose") == 0)
        {
            PlayerPrefs.SetInt("lose", 2);
        }
        // Runs "lose" minus one times and overwrites the label on each pass, so only the last
        // value stays. With lose at 4 the label ends as Day3, and three coroutines start, each
        // hiding the banner two seconds later.
        for (int i = 1; i < PlayerPrefs.GetInt("lose"); i = i + 1)
        {
            Debug.Log("Day");
            dayl.text = "Day" + i;
            StartCoroutine(textof());
        }

    }

    IEnumerator textof()
    {
        yield return new WaitForSeconds(2f);
        dayttext.SetActive(false);
      
    }
    private void Update()
    {
        // Queues the next call only when none is pending, so the two lights swap every two seconds.
        if (!IsInvoking("PointLight"))
        {
            Invoke("PointLight", 2);
        }
       
    }
    //Key Manager
    public void GetKey()
    {
        // Hides the key, its prompt button and its pickup zone, then turns on the zone that offers
        // the escape door button.
        Key.SetActive(false);
        Keybtn.SetActive(false);
        keytrigger.SetActive(false);
        EscapeDoorTrigger.SetActive(true); 
    }
    public void Last_Door()
    {
        Door.GetComponent<Animation>().enabled = true;
        DoorTrigger.SetActive(false);
        Doorbtn.SetActive(false);
    }
    /// <summary>
    /// Once records which light is lit. When it is false the first light turns on and the second
    /// turns off, and when it is true the reverse happens, so each call swaps them; Lights needs at
    /// least two entries.
    /// </summary>
    public void PointLight()
    {
        //Lighrt Mechnice On Of
        if (Once == false)
        {
            Once = true;
            Lights[0].SetActive(true);
            Lights[1].SetActive(false);
        }
        else
        {

            Once = false;
            Lights[0].SetActive(false);
            Lights[1].SetActive(true);
        }

    }
    //Battery Script
    public void GetBattery1()
    {
        // Each battery pickup hides its object and prompt button, then tells the battery manager
        // singleton to add one.
        Battery1.SetActive(false);
        Batterybtn1.SetActive(false);
        FPH_BatteryManager._instance.batteryincrement();

    }
    public void GetBattery2()
    {
        Battery2.SetActive(false);
        Batterybtn2.SetActive(false);
        FPH_BatteryManager._instance.batteryincrement();

    }
    public void GetBattery3()
    {
        Battery3.SetActive(false);
        Batterybtn3.SetActive(false);
        FPH_BatteryManager._instance.batteryincrement();

    }
    public void GetBattery4()
    {
        Battery4.SetActive(false);
        Batterybtn4.SetActive(false);
        FPH_BatteryManager._instance.batteryincrement();

    }

    //Lose Canvas
    public void Homebn(int SceneIndex)
    {
        // Values 5 and 3 both store 3, and any other value, including an unset key, stores 2.
        if (PlayerPrefs.GetInt("notsave") == 5 || PlayerPrefs.GetInt("notsave") == 3)
        {
            PlayerPrefs.SetInt("notsave", 3);
        }
        else
        {
            PlayerPrefs.SetInt("notsave", 2);
        }
        //Ads
        if (HZIncentivizedAd.IsAvailable())
        {
            // The ad is requested before LoadScene, and timeScale is reset to 1 afterwards so the
            // next scene does not start frozen.
            HZIncentivizedAd.Show();
        }
        SceneManager.LoadScene(SceneIndex);
        Time.timeScale = 1;
    }

    public void Resume()
    {
        Pause_Screen.SetActive(false);
        Time.timeScale = 1;
    }
    public void Pause()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
           
        }
       
        Pause_Screen.SetActive(true);
        // A timeScale of 0 stops time-scaled motion, Invoke timers and WaitForSeconds until Resume
        // or a scene load sets it back to 1.
        Time.timeScale = 0;
    }
    public void Restart(int SceneIndex)
    {
        SceneManager.LoadScene(SceneIndex);
        Time.timeScale = 1;
       
    }
}
