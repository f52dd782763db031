// A stand-in for the utility library's KGFUtility, which can't be had here: only the helpers that
// the showroom calls, each setting one coordinate of a transform's local position.
using UnityEngine;

public static class KGFUtility
{
    public static void SetLPX(Transform transform, float x)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(x, p.y, p.z);
    }

    public static void SetLPY(Transform transform, float y)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, y, p.z);
    }

    public static void SetLPZ(Transform transform, float z)
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x, p.y, z);
    }
}
