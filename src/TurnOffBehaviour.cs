/*
 * Destroys this object's MeshRenderer and MeshFilter on Awake.
 */
using UnityEngine;

public class TurnOffBehaviour : MonoBehaviour
{
	private void Awake () {
		var ren = GetComponent<MeshRenderer>();
		Destroy(ren);
		var mf = GetComponent<MeshFilter>();
		Destroy(mf);
	}
}
