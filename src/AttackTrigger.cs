using UnityEngine;

public class AttackTrigger : MonoBehaviour
{
    public GameObject Lose;
    public GameObject blood;
    public GameObject Death;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider Other)
    {
        if (Other.tag == "Player")
        {
            blood.SetActive(true);
            // Shows the blood overlay at once and delays the lose screen by half a second, using
            // scaled time so a paused game also delays it.
            Invoke("Lose_game", 0.5f);
        }

    }
    public void Lose_game()
    {
        Death.SetActive(true);
        blood.SetActive(false);
        Lose.SetActive(true);
        // Freezes scaled time; whatever leaves the lose screen must set timeScale back to 1.
        Time.timeScale = 0;
    }

}
