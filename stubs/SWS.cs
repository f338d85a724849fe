// Stand-in for the SWS waypoint movers splineMove and navMove: straight lines between waypoints, frame by frame.
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed;
		public Tween tween;
		int next;

		public void StartMove()
		{
			next = 0;
			tween = new Tween { playing = true };
		}
		// A positive value resumes the move after that many seconds.
		public void Pause(float seconds = 0)
		{
			tween.playing = false;
			if (seconds > 0)
			{
				Invoke("Resume", seconds);
			}
		}
		public void Resume() => tween.playing = next < waypoints.Length;
		void Update()
		{
			if (tween != null && tween.playing && transform.MoveTo(waypoints[next], speed * Time.deltaTime) == 0)
			{
				next++;
				Resume();
			}
		}
	}

	// Patrols its waypoints in a loop through the NavMeshAgent while enabled.
	public class navMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		int next;

		void Update()
		{
			if (Vector3.Distance(transform.position, waypoints[next]) < 0.01f)
			{
				next = (next + 1) % waypoints.Length;
			}
			GetComponent<NavMeshAgent>().destination = waypoints[next];
		}
		public void Stop()
		{
			enabled = false;
			GetComponent<NavMeshAgent>().destination = transform.position;
		}
	}
}
