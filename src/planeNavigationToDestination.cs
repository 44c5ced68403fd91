/*
 * Places the object at a random height, then moves it diagonally down-left each physics step until
 * it or its parent is destroyed after its lifetime. Type 1 moves three times faster, lives
 * shorter, and turns back once past x = -3.
 */
using UnityEngine;

public class planeNavigationToDestination : MonoBehaviour {
    public int type;
    public int Speed = 1;
    float lifeDuration;
    bool hasRotated;

    void Start () {

        Vector3 pos = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
        // The integer overload gives a whole-number height from 0 to 4.
        pos.y = Random.Range(0, 5);
        lifeDuration = 5f;
        if(type == 1)
        {
            Speed = Speed * 3;
            lifeDuration = 4f;
        }
        gameObject.transform.position = pos;
        if (transform.parent)
            Destroy(transform.parent.gameObject, lifeDuration);
        else
            Destroy (gameObject, lifeDuration);
	}

	void FixedUpdate () {
       
        Vector3 direction = new Vector3(1, 1, 0);
        // With Speed 1 the object moves one unit left and one down per second.
        transform.position += -direction * Speed * Time.deltaTime;
        if(type == 1)
        {
            if (transform.position.x < -3 && !hasRotated)
            {
                Vector3 angleRota = new Vector3(0f, 0f, 145f);
                transform.eulerAngles = angleRota;
                hasRotated = true;
                // Negating Speed makes it move up-right instead, and hasRotated stops it flipping
                // back.
                Speed = Speed * -1;
            }
        } 
        
    }
}
