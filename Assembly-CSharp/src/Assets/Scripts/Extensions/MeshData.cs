/*
 * Holds growable lists of vertex positions, colors, normals and integer indices, each starting
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public class MeshData
    {
        public List<Vector3> Vertices { get; set; } = new List<Vector3>();

        public List<Color> Colors { get; set; } = new List<Color>();

        public List<Vector3> Normals { get; set; } = new List<Vector3>();

        public List<int> Indices { get; set; } = new List<int>();
    }
}
