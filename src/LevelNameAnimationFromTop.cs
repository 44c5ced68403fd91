using UnityEngine;
public class LevelNameAnimationFromTop : MonoBehaviour {

    private float timerValueInSeconds;

    private bool returnToTop;
    private bool hasWaitTimeEnded;
    private bool fromTopToDown = true;

    /**
     * Use this for initialization
     * */
    void Start () {
        timerValueInSeconds = 0;
    }

    /**
     * Update is called once per frame
     * Update is called every time frame
     * */
    void Update () {
        // Slides down at 1 unit per second until y reaches 3.4.
        if (fromTopToDown)
        {
            if (transform.position.y > 3.4f)
            {
                transform.position = new Vector2(transform.position.x, transform.position.y - Time.deltaTime);
            } else { 
            fromTopToDown=false;
            }
        }
    

        // After the wait, rises at 2 units per second and deactivates once y reaches 4.2.
        if (returnToTop)
        {
            if (transform.position.y <= 4.2f)
            {
                transform.position = new Vector2(transform.position.x, transform.position.y + (Time.deltaTime * 2));
                if (transform.position.y >= 4.2f)
                {
                    this.gameObject.SetActive(false);
                    
                }
            }
        }

    }
    /// <summary>
    /// Counts seconds, since deltaTime inside FixedUpdate is the fixed step. The return starts after
    /// 5 seconds.
    /// </summary>
    private void FixedUpdate()
    {
        
        
        if (hasWaitTimeEnded) { return; }
        timerValueInSeconds += Time.deltaTime;
        
        if (timerValueInSeconds >= 5) {
            hasWaitTimeEnded = true;
            returnToTop=true;

        }
    }

}
