using UnityEngine;

/// <summary>
/// Helper to calculate positions in the World
/// </summary>
public static class CalculatorHelper
{
    /// <summary>
    /// Axis to Get
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once EnumUnderlyingTypeIsInt
    public enum Axis : int
    {
        /// <summary>
        /// Eixo X
        /// </summary>
        x, 
        /// <summary>
        /// Eixo Y
        /// </summary>
        y, 
        /// <summary>
        /// Eixo Z
        /// </summary>
        z
    }

    /// <summary>
    /// Gets the nearest vertex on a mesh for a given point.
    /// </summary>
    /// <param name="mesh"><see cref="Mesh"/> searched on.</param>
    /// <param name="point">Cartesian value to compare</param>
    /// <param name="axisToCompare">Axys to get "deeper"</param>
    /// <returns>Coordinates of <seealso cref="Vector3"/> that is deeper in the given axis</returns>
    public static Vector3 NearestVertice(Mesh mesh, float point, Axis axisToCompare)
    {
        // Throws on a mesh with no vertices. mesh.vertices builds a fresh array on each read, so
        // this loop copies the array many times per call.
        var nearest = mesh.vertices[0];
        for (var i = 1; i < mesh.vertices.Length; i++)
        {
            // The enum value is used as the Vector3 index, so x, y and z must stay 0, 1 and 2 in
            // that order.
            var meshPoint = mesh.vertices[i][(int)axisToCompare];
            var nearestPoint = nearest[(int)axisToCompare];
            // Strict less-than keeps the first vertex found on ties. For point 2 with values 1 and
            // 3, the first stays.
            if (Mathf.Abs(point - meshPoint) < Mathf.Abs(point - nearestPoint))
                nearest = mesh.vertices[i];
        }

        return nearest;
    }

    /// <summary>
    /// Gets the nearest vertex on a mesh for a given point.
    /// </summary>
    /// <param name="mesh"><see cref="Mesh"/> searched on.</param>
    /// <param name="point">Cartesian value to compare</param>
    /// <returns>Coordinates of <seealso cref="Vector3"/> that is deeper in all axis</returns>
    public static Vector3 NearestVertice(Mesh mesh, Vector3 point)
    {
        var nearest = mesh.vertices[0];
        for (var i = 1; i < mesh.vertices.Length; i++)
        {
            // Compares full 3D distance; ties keep the earliest vertex. Throws on an empty mesh.
            if (Vector3.Distance(mesh.vertices[i], point) < Vector3.Distance(nearest, point))
                nearest = mesh.vertices[i];
        }

        return nearest;
    }

    /// <summary>
    /// Inverte o sentido de um <seealso cref="Vector3"/>
    /// </summary>
    /// <param name="old">Vector to invert</param>
    /// <returns>Inverted value</returns>
    public static Vector3 Rotate(Vector3 old)
    {
        // Only x is negated, so this mirrors across the YZ plane: (1, 2, 3) becomes (-1, 2, 3).
        old.x = old.x * -1;
        return old;
    }

    /// <summary>
    /// Converts a point from local to global coods.
    /// </summary>
    /// <param name="child"> Any GameObject</param>
    /// <param name="point"> Any local point to convert</param>
    /// <returns></returns>
    public static Vector3 LocalToWorldPosition(Transform child, Vector3 point)
    {
        // MultiplyPoint3x4 skips the projective divide; it includes the child's own position,
        // rotation and scale.
        return child.localToWorldMatrix.MultiplyPoint3x4(point);
    }
}
