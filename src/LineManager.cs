using UnityEngine;

public class LineManager : MonoBehaviour
{
    float lastSavedX; //After clicking a game object, save it for transmission line.
    float lastSavedZ;

    int curIndex;

    Vector3[] tricoor = new Vector3[3];

    // Use this for initialization
    void Start()
    {
        // The first line starts from (0.5, 0).
        lastSavedX = 0.5f;
        lastSavedZ = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Vector3[] getTriCoor()
    {
        return tricoor;
    }

    public void CreateTransmissionLine(float newPosX, float newPosZ)
    {

        GameObject myLine = new GameObject();
        // The LINE tag must be defined in the project, or this assignment throws.
        myLine.tag = "LINE";
        LineRenderer lr = myLine.AddComponent<LineRenderer>();
        // Each line gets its own new material.
        lr.material = new Material(Shader.Find("Particles/Multiply"));

        lr.SetWidth(0.1f, 0.1f);
        lr.SetColors(Color.blue, Color.blue);
        // Lines are drawn at height 0.25. Each one starts where the previous ended, so they chain
        // into a path.
        lr.SetPosition(0, new Vector3(lastSavedX, 0.25f, lastSavedZ));
        lr.SetPosition(1, new Vector3(newPosX, 0.25f, newPosZ));

        lastSavedX = newPosX;
        lastSavedZ = newPosZ;

        // Each end point is recorded in turn, so the last three are the triangle's corners.
        tricoor[curIndex] = new Vector3(newPosX, 0.25f, newPosZ);
        curIndex = (curIndex + 1) % tricoor.Length;
    }
} //class LineManager
