/*
 * Primitive kinds whose explicit values, 0 through 9, equal the OpenGL constants of the same
 * names, so these numbers must not change.
 */
namespace Assets.Scripts.Model.OSD
{
    /// <summary>
    /// Типы примитивов.
    /// </summary>
#pragma warning disable IDE1006
    public enum PrimitiveTypes
    {
        GL_POINTS = 0,
        GL_LINES = 1,
        GL_LINE_LOOP = 2,
        GL_LINE_STRIP = 3,
        GL_TRIANGLES = 4,
        GL_TRIANGLE_STRIP = 5,
        GL_TRIANGLE_FAN = 6,
        GL_QUADS = 7,
        GL_QUAD_STRIP = 8,
        GL_POLYGON = 9
    }
#pragma warning restore IDE1006
}
