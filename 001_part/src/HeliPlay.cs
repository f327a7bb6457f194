/*
 * Handles the helicopter's contacts: a "destination" trigger plays the good pop-up, advances the
 * counter on "SwatHeli/Arrow" and destroys the checkpoint, while a hurdle plays the bad pop-up and
 * marks GameSetup crashed three seconds later.
 */
using UnityEngine;
using System.Collections;

public class HeliPlay : MonoBehaviour
{
	public GameObject popUpBad, popUpGood;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider colInfo){
		if (colInfo.gameObject.tag == "destination") {
			Debug.Log("Destination");
			popUpGood.animation.Play("timeReduced");
			GameObject.Find ("SwatHeli/Arrow").GetComponent<LookAtTarget>().count++;
			Destroy(colInfo.gameObject);
			// Destroy takes effect only at frame end, so the parent can still be read and is
			// removed two seconds later.
			StartCoroutine (DestroyDelay(2f,colInfo.gameObject.transform.parent.gameObject));
		}
		
		
	}
	
	void OnCollisionEnter (Collision colInfo){

		if(colInfo.gameObject.tag == "hurdle"){
			StartCoroutine (CrashDelay(3f));
			popUpBad.animation.Play("timeReduced");
		}
	}

	private IEnumerator CrashDelay(float delayTime){

		yield return new WaitForSeconds(delayTime);

		GameObject.Find ("MainCamera").GetComponent<GameSetup> ().isCrashed = true;
	}

	private IEnumerator DestroyDelay(float delayTime,GameObject target){
		
		yield return new WaitForSeconds(delayTime);
		
		Destroy (target);
	}
}
