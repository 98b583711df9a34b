/*
 * Returns a copy of a Vector3 with one component replaced; Vector.Y(pos, 0f) keeps x and z, and
 * since Vector3 is a struct the argument is unchanged.
 */
using UnityEngine;

public static class Vector
{
    public static Vector3 X(Vector3 target, float x)
    {
        Vector3 temp = target;

        temp.x = x;

        return temp;
    }

    public static Vector3 Y(Vector3 target, float y)
    {
        Vector3 temp = target;

        temp.y = y;

        return temp;
    }

    public static Vector3 Z(Vector3 target, float z)
    {
        Vector3 temp = target;

        temp.z = z;

        return temp;
    }
}
