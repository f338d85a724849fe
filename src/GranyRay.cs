/*
 * Lets the enemy notice the player by sight. Each frame a ray is cast along this object's forward
 * axis up to Range. The first time it hits an object tagged Player, the enemy leaves its navMove
 * path, chases with Navdestination at speed 10 and plays the running animation.
 */
using UnityEngine;

public class GranyRay : MonoBehaviour
{
    public static GranyRay _instance;
    public float Range;
    public Animator Anim;
    public GameObject Granny;
    SWS.navMove off;
    bool Once = false;
    void Start()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        off = Granny.GetComponent<SWS.navMove>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;
       
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Range))
        {
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.green);
            Debug.Log("Did Hit");
            Debug.Log(hit.transform.name);
            // Once makes the switch happen a single time, so later hits only log.
            if (hit.transform.tag == "Player" && Once == false)
            {
                Once = true;
                Granny.GetComponent<Navdestination>().enabled = true;
                Granny.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 10;
                off.enabled = false;
                Anim.Play("Zombie Running");
                Debug.Log("Attack");
            }
            
        }
    }
    public void Attack()
    {
        Granny.GetComponent<Navdestination>().enabled = true;
        off.enabled = false;
    }
}
