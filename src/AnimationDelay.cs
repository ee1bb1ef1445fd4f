/*
 * Stops this object's animation at start, then plays it again after a random delay between zero
 * and two seconds.
 */
using System.Collections;
using UnityEngine;

public class AnimationDelay : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
		float updatedWaitTime = UnityEngine.Random.Range(0.0f, 2.0f);
		StartCoroutine(WaitAndCallback(updatedWaitTime));
	}
	
	IEnumerator WaitAndCallback(float waitTime){
		animation.Stop();
		yield return new WaitForSeconds(waitTime);
		animation.Play();
	}
	
}
