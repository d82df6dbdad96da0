using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Searches below a parent at any depth, inactive objects included, and shuffles arrays. The
/// parent itself is never part of a result.
/// </summary>
public static class CustomUtilities
{
    public static GameObject[] FindGameObjectsInChilderenWithTag(GameObject parent, string tag)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform child in Descendants(parent.transform))
        {
            if (child.CompareTag(tag))
            {
                found.Add(child.gameObject);
            }
        }

        return found.ToArray();
    }

    public static GameObject[] FindGameObjectsInChilderenWithName(GameObject parent, string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (Transform child in Descendants(parent.transform))
        {
            if (child.name == name)
            {
                found.Add(child.gameObject);
            }
        }

        return found.ToArray();
    }

    /// <summary>
    /// Returns a new array with the same objects in random order.
    /// </summary>
    public static GameObject[] Randomize(GameObject[] arr)
    {
        GameObject[] result = (GameObject[])arr.Clone();
        for (int i = result.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            GameObject temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }

        return result;
    }

    static List<Transform> Descendants(Transform parent)
    {
        List<Transform> all = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++)
        {
            all.Add(parent.GetChild(i));
            all.AddRange(Descendants(parent.GetChild(i)));
        }

        return all;
    }
}
