using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.OSD;
using UnityEngine;
using Xunit;

/// <summary>OSD geometry written from a scene object (OSDWriter.Create) and read back (OSDReader.Read).</summary>
public class OsdTests
{
    [Fact]
    public async Task OsdFileIsWrittenAndReadBack()
    {
        var go = new GameObject("part");
        go.transform.position = new Vector3(10, 20, 30);
        var mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) }, triangles = new[] { 0, 1, 2 } };
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        go.AddComponent<MeshFilter>().mesh = mesh;
        go.AddComponent<MeshRenderer>();

        var file = Path.Combine(Host.TempFolder(), "part.osd");
        Assert.True(OSDWriter.Create(file, go));
        var read = await OSDReader.Read(file);
        Assert.Equal(2, read.OGLVersion);
        // The placement is stored in the file's right-handed form and read back as stored.
        var stored = Assets.Scripts.Common.Utils.MathUtils.Convert_Matrix_LeftToRight(Matrix4x4.TRS(go.transform.position, go.transform.rotation, go.transform.localScale));
        for (int i = 0; i < 16; i++)
            Assert.Equal(stored[i], read.SavedMatrix[i], 4);
        // One triangle of the same shape, in the written colour.
        var v = read.Mesh.vertices;
        Assert.Equal(3, v.Length);
        Assert.Equal(new[] { 1f, 1.41421f, 1f }, new[] { Vector3.Distance(v[0], v[1]), Vector3.Distance(v[1], v[2]), Vector3.Distance(v[2], v[0]) }.Select(d => (float)System.Math.Round(d, 5)));
        Assert.Equal(go.GetComponent<MeshRenderer>().material.color, read.SubMeshesColors.Single());
    }

    /// <summary>A line strip of a single point, as an OSD file may hold, still gives the mesh its point.</summary>
    [Fact]
    public void SinglePointLineStripIsBuilt()
    {
        var strip = new Primitive(PrimitiveTypes.GL_LINE_STRIP);
        strip.Vertices.Add(new Vector3(1, 2, 3));
        var mesh = new Mesh();
        mesh.SetOptimizedMeshData(new List<(Color, List<int>)>(), new MeshData(), new List<Primitive> { strip });
        Assert.Equal(new[] { new Vector3(1, 2, 3) }, mesh.vertices);
    }
}
