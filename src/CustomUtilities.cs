using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Searches below a parent at any depth, inactive objects included, and shuffles arrays. The
/// parent itself is never part of a result.
/// </summary>
public static class CustomUtilities
{
    public static GameObject[] FindGameObjectsInChilderenWithTag(GameObject parent, string tag)
    {
        return Descendants(parent.transform).Where(child => child.CompareTag(tag)).Select(child => child.gameObject).ToArray();
    }

    public static GameObject[] FindGameObjectsInChilderenWithName(GameObject parent, string name)
    {
        return Descendants(parent.transform).Where(child => child.name == name).Select(child => child.gameObject).ToArray();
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
