/*
 * Singleton component found by the GameObject name VisitManager; its Start, Update and StartVisit
 * methods have empty bodies.
 */
using UnityEngine;

public class VisitManager : MonoBehaviour
{
	private static VisitManager sInstance;
	private void Start()
	{
	}

	public static VisitManager instance
	{
		get
		{
			if (sInstance == null)
			{
				sInstance = GameObject.Find("VisitManager").GetComponent<VisitManager>();
			}
			return sInstance;
		}
	}

	void Update()
	{
	}

	public void StartVisit()
	{
	}
}
