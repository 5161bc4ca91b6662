using UnityEngine;

/// <summary>
/// Moves a NavMesh agent through the points in order, looping back to the start.
/// </summary>
public class Patrol : MonoBehaviour
{
	public Transform[] points;			// Откуда брать координаты для патрулирования
	private int destPoint = 0;			// Индекс активной позиции патрулирования
	private NavMeshAgent agent;			// Агент управления NavMesh

	// Use this for initialization
	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		
		// Without braking, the agent passes through each point smoothly instead of stopping.
		agent.autoBraking = false;
		
		GotoNextPoint();
	}

	// ------------------------------------------------------
	void GotoNextPoint()
	{
		// An empty array leaves the agent standing still and avoids an index error.
		if (points.Length == 0) {             
			return;     
		}
		agent.destination = points[destPoint].position;  		// Зададим целевую позицию               
		destPoint = (destPoint + 1) % points.Length;			// Продвигаемся по массиву целевых позиций по кругу.
	}

	// ------------------------------------------------------
	void Update ()
	{
		// Within half a unit of a computed path counts as arrived, and the next target is set.
		if (!agent.pathPending && agent.remainingDistance < 0.5f)           
			GotoNextPoint();
	}
}
