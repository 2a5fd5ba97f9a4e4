/*
 * Floats the miss label upward by deltaTime/2.3 each frame and destroys it once its y reaches 1.5
 * times its starting y.
 */
using UnityEngine;

public class S_miss : MonoBehaviour {

    private Vector3 initPos;

	void Start () {
        initPos = this.gameObject.transform.position;
	}
	
	void Update () {
        if (this.gameObject.transform.position.y >= initPos.y * 1.5){
			Destroy(this.gameObject);
		}
		Vector3 pos = this.gameObject.transform.position;
        pos.y += Time.deltaTime/2.3f;
		this.gameObject.transform.position = pos;
	}
}
