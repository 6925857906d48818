/*
 * Each enemy that enters this short-lived trigger zone gets ActivateDeathDance called, while the
 * zone's mesh fades in, fades out and destroys itself. Start hides the material and adds the
 * trigger collider. Update then counts raveCurrentTimer down and sets alpha from it until the zone
 * is removed.
 */
using UnityEngine;

public class RaveTime : MonoBehaviour {

    private float raveCurrentTimer;
    public float fadeInStartTimer = .75f;
    private float fadeInCurrentTimer = 0;
    private MeshRenderer mr;
    private bool fadeIn = true;
    public float raveStartTimer = 4;
    public float opacity = .8f;

    private void Start()
    {
        mr = GetComponent<MeshRenderer>();
        // Alpha starts at zero so the zone is invisible until fade-in begins.
        mr.material.color = new Vector4(mr.material.color.r, mr.material.color.g, mr.material.color.b, 0);
        raveCurrentTimer = raveStartTimer;
        gameObject.AddComponent<MeshCollider>();
        // Unity needs a mesh collider to be convex before it can act as a trigger.
        gameObject.GetComponent<MeshCollider>().convex = true;
        gameObject.GetComponent<MeshCollider>().isTrigger = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        Enemy enemy = other.gameObject.GetComponent<Enemy>();
        if (enemy != null)
        {
            enemy.ActivateDeathDance();
        }
    }

    // Update is called once per frame
    void Update () {
        if (raveCurrentTimer > 0)
        {
            raveCurrentTimer -= Time.deltaTime;
            float newOpacity = 0;
            if (fadeIn)
            {
                // Alpha is read before the timer advances, so the first frame shows zero; at 0.375
                // of 0.75 seconds it is 0.5.
                newOpacity = fadeInCurrentTimer / fadeInStartTimer;
                fadeInCurrentTimer += Time.deltaTime;
                if (fadeInCurrentTimer >= fadeInStartTimer)
                {
                    fadeIn = false;
                }
            }
            else
            {
                // Fade-out starts from about the peak: with defaults, 3.25 / (4 - 0.75) = 1.
                newOpacity = (raveCurrentTimer) / (raveStartTimer - fadeInStartTimer);
            }

            // opacity caps the alpha, so the zone peaks at 0.8 by default.
            mr.material.color = new Vector4(mr.material.color.r, mr.material.color.g, mr.material.color.b, newOpacity * opacity);

            // This check sits inside the countdown block, so removal happens on the frame the
            // timer reaches zero.
            if (raveCurrentTimer <= 0)
            {
                Destroy(gameObject);
            }
        }

	}
}
