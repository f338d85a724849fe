/*
 * Makes the enemy chase Destination and ends the attempt when it gets within 2 units. It counts
 * the loss in the "lose" key, which GamePlay shows as the day, plays the attack, and after delays
 * shows death and blood, then reloads scene 1.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;
using Heyzap;

public class Navdestination : MonoBehaviour
{
    public static Navdestination _instance;
    public Animator Anim;
    public Transform Destination;
    public float Distance;
    public GameObject blood;
    public GameObject lose;
    public GameObject Death;
    /// <summary>
    /// Static, so it keeps counting across scene reloads. It reaches 2 on every second catch, which
    /// shows an interstitial ad if one is available and sets the count back to 0.
    /// </summary>
    public static int count =0;
    /// <summary>
    /// Cleared on the first frame in range so both counters rise once per catch, not once per
    /// frame.
    /// </summary>
    bool death = true;
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        
    }


    void Update()
    {
        // Looks up the agent every frame and, while it is on, sets it to chase Destination.
        NavMeshAgent Enemyner = this.GetComponent<NavMeshAgent>();
        if (Enemyner.enabled)
        {
            Enemyner.destination = Destination.position;
        }
        Distance = Vector3.Distance(transform.position, Destination.position);
        if (Distance <= 2)
        {
            if (death == true)
            {
                count++;
                if (count == 2)
                {
                    //Ad
                    if (HZInterstitialAd.IsAvailable())
                    {
                        HZInterstitialAd.Show();
                    }
                    Debug.Log("Adshow");
                    count = 0;
                
                }
                PlayerPrefs.SetInt("lose", PlayerPrefs.GetInt("lose") + 1);
                death = false;
            }
            Anim.Play("Zombie Attack");
            // Turning the agent off holds the enemy in place, and it is enabled again if the
            // distance grows past 2.
            Enemyner.enabled = false;
            // Blood shows a second after the catch and loads scene 1 again half a second later.
            if (!IsInvoking("Blood"))
            {
                Invoke("Blood", 1);
            }
        }
        else
        {
            Enemyner.enabled = true;
           
        }
        
    }
    public void Blood()
    {
        Death.SetActive(true);
        blood.SetActive(true);
        Invoke("Lose", 0.5f);
    }
    public void Lose()
    {
        SceneManager.LoadScene(1);
    }
   
}
