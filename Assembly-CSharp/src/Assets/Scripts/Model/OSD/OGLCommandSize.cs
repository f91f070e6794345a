namespace Assets.Scripts.Model.OSD
{
#pragma warning disable IDE1006
	/// <summary>
	/// Размеры команд файла обмена объектом на OpenGL.
	/// </summary>
	public enum OGLCommandSize
	{
		// IgnoreNaming 
		ofcBegin = 4,
		/// <summary>
		/// ofcEnd has zero size; several members share 12, so converting a size back to a name is
		/// ambiguous.
		/// </summary>
		ofcEnd = 0,
		ofcNormal = 12,
		ofcVertex = 12,
		ofcColor = 12,
		ofcShadeWireMode = 1,
		ofcBox = 64,
		ofcMatrix = 128,
		ofcAddSnapPoint = 48,
		ofcAddSnapLine = 72,
		ofcAddSnapArc = 104,
	}
#pragma warning restore IDE1006
}
