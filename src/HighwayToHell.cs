/*
 * Makes the object fly upward ever faster while spinning, then destroys it once its world height
 * reaches destroyAtY.
 */
using UnityEngine;

public class HighwayToHell : MonoBehaviour
{
    float spinAmount = 90.0f;
    float spinIncrease = 480.0f;
    float flyYAmount = 3.0f;
    float flyYIncrease = 5.0f;
    float destroyAtY = 15.0f;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        flyYAmount += flyYIncrease * Time.deltaTime;
        transform.Translate(new Vector3(0,flyYAmount,0) * Time.deltaTime);

        // Spin speed grows from 90 by 480 degrees per second until it passes 480, then stays
        // fixed.
        if (spinAmount < spinIncrease)
        {
            spinAmount += spinIncrease * Time.deltaTime;
        }

        transform.Rotate(new Vector3(0, spinAmount, 0) * Time.deltaTime);

        if ( transform.position.y >= destroyAtY )
        {
            Destroy(gameObject);
        }
    }
}
