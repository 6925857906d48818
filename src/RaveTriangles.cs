using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The speakers selected for the triangle being drawn, at most three. A closed triangle becomes a
/// rave zone. Sits on the InputController's object.
/// </summary>
public class RaveTriangles : MonoBehaviour
{
    public Material zoneMaterial;

    List<GameObject> storage = new List<GameObject>();

    public bool isGameObjectSelectedBefore(GameObject go)
    {
        return storage.Contains(go);
    }

    public bool isStorageFull()
    {
        return storage.Count >= 3;
    }

    public void addSelectedGameObject(GameObject go)
    {
        storage.Add(go);
    }

    // The triangle closes on a click back on the first of the three speakers.
    public bool isTriangleComplete(GameObject go)
    {
        return isStorageFull() && storage[0] == go;
    }

    public void flushStorage()
    {
        storage.Clear();
    }

    public void addTriangles()
    {
        // The last three transmission lines end on the three speakers.
        Vector3[] corners = GetComponent<InputController>().lm.getTriCoor();

        // A prism one unit high standing on the triangle, so RaveTime can make it a convex
        // trigger.
        Vector3[] vertices = new Vector3[6];
        for (int i = 0; i < 3; ++i)
        {
            vertices[i] = new Vector3(corners[i].x, 0.0f, corners[i].z);
            vertices[i + 3] = new Vector3(corners[i].x, 1.0f, corners[i].z);
        }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.triangles = new int[] { 0, 1, 2, 3, 5, 4, 0, 3, 1, 1, 3, 4, 1, 4, 2, 2, 4, 5, 2, 5, 0, 0, 5, 3 };

        GameObject zone = new GameObject();
        zone.AddComponent<MeshFilter>().mesh = mesh;
        // Each zone fades its own copy of the material.
        zone.AddComponent<MeshRenderer>().material = new Material(zoneMaterial);
        zone.AddComponent<RaveTime>();

        flushStorage();
    }
}
