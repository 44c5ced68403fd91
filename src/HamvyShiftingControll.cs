using UnityEngine;
public class HamvyShiftingControll : MonoBehaviour {
    
    private Vector2 initialPosition;

	// Use this for initialization
	void Start () {
        initialPosition = new Vector2(transform.position.x, transform.position.y);
	}
	
	// Update is called once per frame
	void Update () {
        // The offset is rebuilt from the start position every frame, so x stays within one frame's
        // deltaTime of where it began.
        Vector2 posOffset = new Vector2(0f,0f);
		posOffset.x = Time.deltaTime*1;
        this.transform.position = initialPosition + posOffset;
	}
}
