/*
 * Copies GlobalWork.testWork into the public test field once at start, where the Unity inspector
 * can show it.
 */
using UnityEngine;

public class gtest : MonoBehaviour
{
	public int test;
	public GameObject gwg;
	public GlobalWork gw;

	void Start()
	{
		gwg = GameObject.Find("GlobalWork");
		gw = gwg.GetComponent<GlobalWork>();

		test = gw.testWork;
	}

	void Update()
	{
	}
}
