/*
 * Destroys its GameObject duration seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class TimeSuicider : MonoBehaviour {
	public float duration;
	
	void Start(){
		StartCoroutine(Wait());
	}
	
	IEnumerator Wait(){
		yield return new WaitForSeconds(this.duration);
		Destroy(gameObject);
	}
}
