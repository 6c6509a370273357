using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Finds the roots in a robot's hierarchy.
/// </summary>
internal static class PlayerRootLocator
{
    /// <summary>
    /// The root of the cube an object belongs to: the nearest object up the hierarchy that holds a
    /// CubeInstance, or else the top of the hierarchy.
    /// </summary>
    public static Transform GetRootTransform(Transform transform)
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            if (current.GetComponent<CubeInstance>() != null)
            {
                return current;
            }
        }
        return transform.root;
    }

    /// <summary>
    /// The nearest component of the kind on the object or up its hierarchy.
    /// </summary>
    public static T FindInParents<T>(Transform transform) where T : Component
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            T found = current.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// A robot's rating as the garage shows it: whole points, thousands grouped.
    /// </summary>
    public static string FormatRating(float rating)
    {
        return Mathf.RoundToInt(rating).ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A robot's CPU as the shop shows it: thousands grouped, then the unit.
    /// </summary>
    public static string FormatIntToCpu(uint cpu)
    {
        return cpu.ToString("#,0", CultureInfo.InvariantCulture) + " CPU";
    }

    /// <summary>
    /// The top of the hierarchy an object is in.
    /// </summary>
    public static Transform GetRoot(Transform transform)
    {
        return transform.root;
    }

    /// <summary>
    /// The text as a zero-terminated ANSI string, as the overlay's library takes it.
    /// </summary>
    public static byte[] StringToOVAnsiString(string text)
    {
        return Encoding.Latin1.GetBytes(text + "\0");
    }
}
