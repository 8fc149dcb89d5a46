using UnityEngine;

/// <summary>
/// Aligns this platform part with the middle part's height every frame.
/// </summary>
public class SetPosLeft : MonoBehaviour {

    private DisplaySelectedFloor playPos;

    // Use this for initialization
    void Start () {
        playPos = GameObject.Find("Managers").GetComponent<DisplaySelectedFloor>();
    }
	
	// Update is called once per frame
	void Update () {
        //set height of this landing platform part to the middle part's height
        transform.position = new Vector3(transform.position.x, playPos.posMid.y, transform.position.z);
	}
}
