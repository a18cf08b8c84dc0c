/*
 * Computes per-vertex tangents for a mesh from its positions, UVs and normals, then writes them
 * back to mesh.tangents. Each triangle's UV-space directions are added to its three vertices. Each
 * vertex's sum is then made perpendicular to its normal and given a handedness sign.
 */
using UnityEngine;

class TangentSolver {
    public static void CalculateTangents(Mesh mesh) {
        int triangleCount = mesh.triangles.Length / 3;
        int vertexCount = mesh.vertices.Length;

        Vector3[] tan1 = new Vector3[vertexCount];
        Vector3[] tan2 = new Vector3[vertexCount];

        Vector4[] tangents = new Vector4[vertexCount];

        for ( long a = 0; a < triangleCount * 3; a += 3 ) {
            long i1 = mesh.triangles[a + 0];
            long i2 = mesh.triangles[a + 1];
            long i3 = mesh.triangles[a + 2];

            Vector3 v1 = mesh.vertices[i1];
            Vector3 v2 = mesh.vertices[i2];
            Vector3 v3 = mesh.vertices[i3];

            Vector2 w1 = mesh.uv[i1];
            Vector2 w2 = mesh.uv[i2];
            Vector2 w3 = mesh.uv[i3];

            float x1 = v2.x - v1.x;
            float x2 = v3.x - v1.x;
            float y1 = v2.y - v1.y;
            float y2 = v3.y - v1.y;
            float z1 = v2.z - v1.z;
            float z2 = v3.z - v1.z;

            float s1 = w2.x - w1.x;
            float s2 = w3.x - w1.x;
            float t1 = w2.y - w1.y;
            float t2 = w3.y - w1.y;

            // Inverts the UV determinant. When two UV edges are parallel, the determinant is 0 and
            // r becomes infinity, carrying infinite or NaN values into those vertices.
            float r = 1.0f / (s1 * t2 - s2 * t1);

            Vector3 sdir = new Vector3((t2 * x1 - t1 * x2) * r, (t2 * y1 - t1 * y2) * r,  (t2 * z1 - t1 * z2) * r);
            Vector3 tdir = new Vector3((s1 * x2 - s2 * x1) * r, (s1 * y2 - s2 * y1) * r,  (s1 * z2 - s2 * z1) * r);

            // A vertex shared by several triangles sums the directions of all of them.
            tan1[i1] += sdir;
            tan1[i2] += sdir;
            tan1[i3] += sdir;

            tan2[i1] += tdir;
            tan2[i2] += tdir;
            tan2[i3] += tdir;
        }

        for ( long a = 0; a < vertexCount; ++a ) {
            Vector3 n = mesh.normals[a];
            Vector3 t = tan1[a];

            // Removes the normal's component from the summed tangent and normalizes the result,
            // leaving a unit tangent perpendicular to the normal.
            Vector3 tmp = (t - n * Vector3.Dot(n, t)).normalized;
            tangents[a] = new Vector4(tmp.x, tmp.y, tmp.z);
            // w is -1 when the summed bitangent points against normal × tangent, which happens
            // with mirrored UVs.
            tangents[a].w = (Vector3.Dot(Vector3.Cross(n, t), tan2[a]) < 0.0f) ? -1.0f : 1.0f;
       }

        mesh.tangents = tangents;
    }
}
