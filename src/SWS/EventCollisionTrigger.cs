using UnityEngine;
using UnityEngine.Events;

namespace SWS{
	/// <summary>
	/// This script trigger events on collision/trigger.
	/// </summary>
	public class EventCollisionTrigger : MonoBehaviour {
		
		//public events
		public UnityEvent myEvent;
		//public options
		public bool onTrigger = true;
		public bool onCollision = true;
		
		//check for trigger intractions to invoke the event
		void OnTriggerEnter (Collider other) {
			if (!onTrigger){
				return;
			}
			//invoke the event
			myEvent.Invoke();
			
		}
		//check for collision intractions to invoke the event
		void OnCollisionEnter (Collision other) {
			if (!onCollision){
				return;
			}
			//invoke the event
			myEvent.Invoke();
		}
		
		/// <summary>
		/// Moving agents are stopped and made solid so the physics force can act on them; power
		/// goes to AddExplosionForce with an upward modifier of 100.
		/// </summary>
		public void ApplyForce(int power)
        {
			Vector3 pos = transform.position;
			float blastradius = 5f;
			// Takes every collider within 5 units, including this object's own.
			Collider[] colliders = Physics.OverlapSphere(pos, blastradius);
			foreach (Collider hit in colliders)
			{
                //If it has SWS.navMove, stop and desactivate it
                navMove m = hit.GetComponent<navMove>();
                if(m != null)
                {
                    m.Stop();
                    // Assumes every collider with navMove also has a NavMeshAgent.
                    hit.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    hit.isTrigger = false;
                }

                //If it has a rigidbody, apply explosion force to it.
                Rigidbody rb = hit.GetComponent<Rigidbody>();
				// Every collider with a Rigidbody gets the force, whether or not it had navMove.
				if (rb != null)
					rb.AddExplosionForce(power, pos, blastradius, 100f);
					
			}
        }
	}
}
