/*
 * Spins its object at 50 degrees per second about its own up axis and holds two coroutines that
 * start each other, flipping isZoom every second.
 */
using UnityEngine;
using System.Collections;

public class PopUp : MonoBehaviour {
    public bool isZoom = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime * 50f);
	}

    IEnumerator StarPopUp()
    {
        isZoom = true;
        // Each coroutine starts the other after its wait, so once either one runs, the flag keeps
        // alternating until the object stops.
        yield return new WaitForSeconds(1f);
        StartCoroutine(StarPopOut());
    }

    IEnumerator StarPopOut()
    {
        isZoom = false;
        yield return new WaitForSeconds(1f);
        StartCoroutine(StarPopUp());
    }
}
