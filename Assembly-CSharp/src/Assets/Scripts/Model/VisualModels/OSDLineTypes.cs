namespace Assets.Scripts.Model.VisualModels
{
	/// <summary>
	/// Типы линий.
	/// </summary>
	public enum OSDLineTypes
	{
		/// <summary>
		/// Numbered differently from PrimitiveTypes, so casting between the two enums mismatches
		/// kinds.
		/// </summary>
		GL_LINES = 0,
		GL_LINE_LOOP = 1,
		GL_LINE_STRIP = 2
	}
}
