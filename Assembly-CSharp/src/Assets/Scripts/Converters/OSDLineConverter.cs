/*
 * Converts between Primitive and OSDLine for three line topologies: plain lines, line loops and
 * line strips. The type enum is mapped case by case, and colours, normals and vertices are carried
 * over. Any other primitive type converts to null, and ToOSDLines drops such results, so a list
 * mixing triangles and lines yields only the lines.
 */
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.VisualModels;
using System.Collections.Generic;

namespace Assets.Scripts.Converters
{
	public static class OSDLineConverter
	{
		public static List<OSDLine> ToOSDLines(this List<Primitive> lines)
		{
			List<OSDLine> result = new List<OSDLine>();
			foreach(Primitive curLine in lines)
			{
				OSDLine toInsert = ToOSDLine(curLine);
				if(toInsert != null)
				{
					result.Add(toInsert);
				}
			}
			return result;
		}
		public static OSDLine ToOSDLine (Primitive value)
		{
			OSDLineTypes curType;
			switch (value.Type)
			{
				case PrimitiveTypes.GL_LINES:
					curType = OSDLineTypes.GL_LINES;
					break;
				case PrimitiveTypes.GL_LINE_LOOP:
					curType = OSDLineTypes.GL_LINE_LOOP;
					break;
				case PrimitiveTypes.GL_LINE_STRIP:
					curType = OSDLineTypes.GL_LINE_STRIP;
					break;
				default: 
					return null;
			}

			// Colours, normals and vertices are assigned as they are, with no conversion.
			OSDLine result = new OSDLine()
			{
				Colors = value.Colors,
				Normals = value.Normals,
				Vertices = value.Vertices,
				Type = curType
			};
			return result;
		}
		public static Primitive ToPrimitive ( OSDLine value )
		{
			PrimitiveTypes curType;
			switch (value.Type)
			{
				case OSDLineTypes.GL_LINES:
					curType = PrimitiveTypes.GL_LINES;
					break;
				case OSDLineTypes.GL_LINE_LOOP:
					curType = PrimitiveTypes.GL_LINE_LOOP;
					break;
				case OSDLineTypes.GL_LINE_STRIP:
					curType = PrimitiveTypes.GL_LINE_STRIP;
					break;
				default:
					return null;
			}
			// The type goes through the Primitive constructor, while the other fields are set by
			// the initializer.
			return new Primitive(curType)
				{
				Colors = value.Colors,
				Normals = value.Normals,
				Vertices = value.Vertices,
			};
		}
	}
}
