using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The trail of the speakers clicked for the triangle being drawn: a transmission line to each
/// one, drawn by the InputController's LineManager. Sits on the InputController's object.
/// </summary>
public class SelectedGameObject : MonoBehaviour
{
    List<GameObject> markedSpeakers = new List<GameObject>();

    public void SetSelectedGameObject(GameObject go)
    {
        GetComponent<InputController>().lm.CreateTransmissionLine(go.transform.position.x, go.transform.position.z);
        markedSpeakers.Add(go);
    }

    public void ResetTrailEffect()
    {
        foreach (GameObject line in GameObject.FindGameObjectsWithTag("LINE"))
        {
            Destroy(line);
        }

        // The speakers' particles were started by InputController on selection.
        foreach (GameObject speaker in markedSpeakers)
        {
            speaker.GetComponentInChildren<ParticleSystem>().Stop();
        }
        markedSpeakers.Clear();
    }
}
