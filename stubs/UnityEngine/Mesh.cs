// Stand-in for the Unity engine's Mesh: vertex data and the triangles of each submesh.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        List<int[]> _triangles = new List<int[]> { new int[0] };

        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public Vector2[] uv2 = new Vector2[0];
        public Color[] colors = new Color[0];

        public int vertexCount
        {
            get { return vertices.Length; }
        }

        public Color32[] colors32
        {
            get { return System.Array.ConvertAll(colors, c => (Color32)c); }
            set { colors = System.Array.ConvertAll(value, c => (Color)c); }
        }

        public int subMeshCount
        {
            get { return _triangles.Count; }
            set
            {
                while (_triangles.Count < value)
                {
                    _triangles.Add(new int[0]);
                }
                _triangles.RemoveRange(value, _triangles.Count - value);
            }
        }

        public int[] triangles
        {
            get { return GetTriangles(0); }
            set { SetTriangles(value, 0); }
        }

        public int[] GetTriangles(int submesh)
        {
            return (int[])_triangles[submesh].Clone();
        }

        public void SetTriangles(int[] indices, int submesh)
        {
            foreach (int index in indices)
            {
                if (index < 0 || index >= vertices.Length)
                {
                    throw new System.ArgumentException("Mesh.SetTriangles: index " + index + " is out of the " + vertices.Length + " vertices");
                }
            }
            _triangles[submesh] = (int[])indices.Clone();
        }

        public void SetTriangles(List<int> indices, int submesh)
        {
            SetTriangles(indices.ToArray(), submesh);
        }
    }
}
