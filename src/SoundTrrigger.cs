/*
 * Reacts to the zones the player enters and leaves, going by their tag. A SoundObject starts its
 * animation and sound and sends the enemy chasing, as GranyRay does. Key, escape door and battery
 * zones show their prompt buttons on enter and hide them on exit, and Win loads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Heyzap;

public class SoundTrrigger : MonoBehaviour
{
    public Animator Anim;
    public GameObject Granny;
    public GameObject Keybtn;
    public GameObject Doorbtn;
    public GameObject Complete;
    public GameObject Batterybtn1;
    public GameObject Batterybtn2;
    public GameObject Batterybtn3;
    public GameObject Batterybtn4;
    SWS.navMove off;
    bool Once = false;
    void Start()
    {
        // Cached so that entering a sound zone can turn off the enemy's path movement.
        off = Granny.GetComponent<SWS.navMove>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider Other)
    {
        // There is no Once check here, unlike GranyRay, so every SoundObject entered repeats the
        // switch to chasing.
        if (Other.tag == "SoundObject")
        {
            Debug.Log("Voice");
            Other.gameObject.GetComponent<Animator>().enabled = true;
            Other.gameObject.GetComponent<AudioSource>().enabled = true;
            Granny.GetComponent<Navdestination>().enabled = true;
            Granny.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 10;
            off.enabled = false;
            Anim.Play("Zombie Running");
            Debug.Log("Attack");
            

        }
        //Key
        else if (Other.tag == "OpenKey")
        {
            Keybtn.SetActive(true);
        }
        //ESCAPE
        else if (Other.tag == "Escape")
        {
            Doorbtn.SetActive(true);
        }
        //WIN
        else if (Other.tag == "Win")
        {
            // LoadScene finishes on a later frame, so the ad check below still runs in this call.
            SceneManager.LoadScene(0);
            //Ad
            if (HZIncentivizedAd.IsAvailable())
            {
                HZIncentivizedAd.Show();
            }
        }
        //Battery
        else if (Other.tag == "Battery1")
        {
            Batterybtn1.SetActive(true);
           
        }
        else if (Other.tag == "Battery2")
        {
            Batterybtn2.SetActive(true);

        }
        else if (Other.tag == "Battery3")
        {
            Batterybtn3.SetActive(true);

        }
        else if (Other.tag == "Battery4")
        {
            Batterybtn4.SetActive(true);

        }
    }
    private void OnTriggerExit(Collider Other)
    {
        // Mirrors the enter checks so each button shows only while the player stays inside its
        // zone; sound and win zones have no exit step.
        if (Other.tag == "OpenKey")
        {
            Keybtn.SetActive(false);
        }
        else if (Other.tag == "Escape")
        {
            Doorbtn.SetActive(false);
        }
        else if (Other.tag == "Battery1")
        {
            Batterybtn1.SetActive(false);

        }
        else if (Other.tag == "Battery2")
        {
            Batterybtn2.SetActive(false);

        }
        else if (Other.tag == "Battery3")
        {
            Batterybtn3.SetActive(false);

        }
        else if (Other.tag == "Battery4")
        {
            Batterybtn4.SetActive(false);

        }
    }
    
}
