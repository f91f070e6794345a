/*
 * Writes and patches binary OSD files, which hold a header followed by a stream of one-byte
 * command codes, each followed by a payload whose size depends on the code. Create builds a new
 * file from a GameObject's mesh in this order: header, bounding box, placement matrix, wireframe
 * flag, then each primitive as colour, begin and type, normal and vertex pairs, and end.
 * SetMatrixToOSD and the obsolete SetLinesColor change existing files in place: they walk from the
 * end of the header, reading one code byte and then skipping the payload size given by OSDReader.
 * SetLinesColorEx walks an in-memory copy, records colour edits, applies them, and then rewrites
 * the whole file. GetHeaderBytesCount supplies the header length and version for these walks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using UnityEngine;

namespace Assets.Scripts.Model.OSD
{
    public class OSDWriter
    {
        /// <summary>
        /// The enum value is cast to one byte, so each command code takes exactly one byte in the
        /// stream.
        /// </summary>
        private static void SetCommandCodeToStream(Stream stream, OGLFileCode code)
        {
            var codeBytes = new byte[] {(byte) code};
            stream.Write(codeBytes, 0, codeBytes.Length);
        }

        /// <summary>
        /// Returns true only when at least one primitive was written and the file exists
        /// afterwards. A missing object, filter, renderer or mesh, an empty primitive list, a
        /// locked existing file, or any exception (which is logged) all give false.
        /// </summary>
        public static bool Create(string pathToOsd, GameObject gameObject)
        {
            bool isSuccess = false;
            
            try
            {
                if (!gameObject) return isSuccess;

                var filter = gameObject.GetComponent<MeshFilter>();
                var renderer = gameObject.GetComponent<MeshRenderer>();
                
                if (!filter || !renderer) return isSuccess; 

                var mesh = filter.mesh;
                if (!mesh) return isSuccess;

                var primitives = MeshExtensions.ConvertToPrimitivesArray(mesh, renderer.material.color);

                if (primitives.Count > 0)
                {

                    // An existing file is deleted and recreated. If it is locked, the method
                    // returns false and the old file is left as it was.
                    if (File.Exists(pathToOsd))
                    {
                        if (FileUtils.IsFileLocked(pathToOsd)) return isSuccess;
                        File.Delete(pathToOsd);
                    }

                    File.Create(pathToOsd).Close();
                    using var fileStream = new FileStream(pathToOsd, FileMode.OpenOrCreate, FileAccess.Write);

                    // The header is 105 bytes, the length GetHeaderBytesCount returns for version
                    // 2. The header string is copied to the start with leading nulls trimmed, and
                    // the rest stays zero except index 101, which is set to 2. A header string
                    // longer than 105 bytes would make Array.Copy throw into the catch.
                    var header = new byte[105];
                    var bOSDHeader_v2 = System.Text.Encoding.UTF8.GetBytes(OSDReader.OSD_Header_v2.TrimStart('\0'));
                    Array.Copy(bOSDHeader_v2, header, bOSDHeader_v2.Length);

                    header[101] = 2;
                    fileStream.Write(header, 0, header.Length);

                    // Written as the ofcBox code followed by exactly 64 payload bytes, taken from
                    // the bounds' max and min.
                    var boundingBoxBytes = OSDReader.GetDoubleArrayFromBox(mesh.bounds.max, mesh.bounds.min);
                    SetCommandCodeToStream(fileStream, OGLFileCode.ofcBox);
                    fileStream.Write(OSDReader.FloatArrToBytes(boundingBoxBytes), 0, 64);
                    
                    var gOPosition = gameObject.transform.position;
                    var gOQuaternion = gameObject.transform.rotation;
                    var gOScale = gameObject.transform.localScale;

                    // Unity uses a left-handed frame, so the placement is converted to the
                    // right-handed convalreren before it is stored.
                    var matrixTRS = Matrix4x4.TRS(gOPosition, gOQuaternion, gOScale);
                    var matrix = MathUtils.Convert_Matrix_LeftToRight(matrixTRS);

                    // The matrix payload is written as exactly 128 bytes after the ofcMatrix code.
                    // SetMatrixToOSD later overwrites these same bytes in place.
                    var bMatrix = OSDReader.FloatArrToBytes(OSDReader.GetDoubleArrayFromMatrix(matrix));
                    SetCommandCodeToStream(fileStream, OGLFileCode.ofcMatrix);
                    fileStream.Write(bMatrix, 0, 128);

                    // Always true here, so the shade-mode record is always the code followed by
                    // the single byte 1.
                    var shadeModeIsWireframe = true;

                    SetCommandCodeToStream(fileStream, OGLFileCode.ofcShadeWireMode);
                    fileStream.Write(new byte[] {(byte) (shadeModeIsWireframe ? 1 : 0)}, 0, 1);
                    foreach (var primitive in primitives) WritePrimitiveBytesToStream(fileStream, primitive);
                    // Closed explicitly so that the File.Exists check below runs after the data is
                    // flushed. The using declaration disposes it again at scope end.
                    fileStream.Close();

                    if (File.Exists(pathToOsd)) isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Writes one primitive as ofcColor plus 12 colour bytes, then ofcBegin plus a 4-byte int
        /// type, then an ofcNormal and ofcVertex pair of 12 bytes each per vertex, then ofcEnd. A
        /// primitive with 4 vertices therefore takes 13 + 5 + 4 × 26 + 1 = 123 bytes.
        /// </summary>
        private static void WritePrimitiveBytesToStream(Stream stream, Primitive primitive)
        {
            try
            {
                var colorValueSize = 12;

                // The primitive's first colour is written, or the default colour if it has none.
                var color = primitive.Colors.Count <= 0 ? PublicConstants.OSDDefaultColor : primitive.Colors[0];
                SetCommandCodeToStream(stream, OGLFileCode.ofcColor);
                stream.Write(
                    OSDReader.ColorToBytesArray(color),
                    0,
                    colorValueSize);

                SetCommandCodeToStream(stream, OGLFileCode.ofcBegin);
                stream.Write(BitConverter.GetBytes((int)primitive.Type), 0, 4);

                var vertices = primitive.Vertices;
                // The throw goes to the catch below, which only logs it. Nothing after the begin
                // record is written for this primitive, and Create continues with the next one.
                if (vertices.Count != primitive.Normals.Count) throw new Exception("primitive.Vertices.Count != primitive.Normals.Count");

                for (var i = 0; i < vertices.Count; i++)
                {
                    var normalValueSize = 12;
                    var vertexValueSize = 12;


                    SetCommandCodeToStream(stream, OGLFileCode.ofcNormal);
                    stream.Write(OSDReader.Vector3ToBytesArray(primitive.Normals[i]), 0, normalValueSize);

                    SetCommandCodeToStream(stream, OGLFileCode.ofcVertex);
                    stream.Write(OSDReader.Vector3ToBytesArray(vertices[i]), 0, vertexValueSize);
                }

                SetCommandCodeToStream(stream, OGLFileCode.ofcEnd);
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
        }

        /// <summary>
        /// Overwrites the payload of the first ofcMatrix record with the given matrix. Nothing
        /// changes if the path is null, the file is missing, or no such record is found.
        /// </summary>
        public static void SetMatrixToOSD(string pathToOsd, Matrix4x4 matrix)
        {
            if (pathToOsd == null || !File.Exists(pathToOsd)) return;

            var detectionBuffer = new byte[100];

            using var fileStream = new FileStream(pathToOsd, FileMode.Open, FileAccess.ReadWrite);
            // Only the first 100 bytes are used to detect the header version.
            fileStream.Read(detectionBuffer, 0, detectionBuffer.Length);

            var headerOffset = GetHeaderBytesCount(detectionBuffer, out var oglVersion);

            for (var i = headerOffset; i < fileStream.Length; i++)
            {
                fileStream.Position = i;
                var code = (OGLFileCode)fileStream.ReadByte();
                // After ReadByte the position is just past the code byte, so the Write below lands
                // exactly on that record's payload.
                if (code == OGLFileCode.ofcMatrix)
                {
                    var byteArray = OSDReader.FloatArrToBytes(OSDReader.GetDoubleArrayFromMatrix(matrix));
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();

                    return;
                }

                // Together with the loop's i++, this jumps over the payload to the next code byte.
                i += OSDReader.GetOGLCommandSizeByFileCode(code, oglVersion);
            }
        }

        [Obsolete]
        public static void SetLinesColor(string pathToOsd, Color color)
        {
            if (pathToOsd == null || !File.Exists(pathToOsd)) return;

            var colorToSet = OSDReader.ColorToBytesArray(color);

            var detectionBuffer = new byte[100];
            using var fileStream = new FileStream(pathToOsd, FileMode.Open, FileAccess.ReadWrite);
            fileStream.Read(detectionBuffer, 0, detectionBuffer.Length);

            var headerOffset = GetHeaderBytesCount(detectionBuffer, out var oglVersion);

            var lastColorPosition = -1;
            var b4 = new byte[4];

            for (var i = headerOffset; i < fileStream.Length; i++)
            {
                fileStream.Position = i;
                var code = (OGLFileCode)fileStream.ReadByte();
                if (code == OGLFileCode.ofcBegin && lastColorPosition > 0)
                {
                    for (var j = 0; j < b4.Length; j++) b4[j] = (byte)fileStream.ReadByte();
                    var type = (PrimitiveTypes)OSDReader.GetInt8(b4, 0);
                    if (type == PrimitiveTypes.GL_LINES || type == PrimitiveTypes.GL_LINE_LOOP || type == PrimitiveTypes.GL_LINE_STRIP)
                    {
                        fileStream.Position = lastColorPosition;
                        fileStream.Write(colorToSet, 0, colorToSet.Length);
                        // Reset so that only the first line primitive after a colour record
                        // rewrites it; later ones under the same colour need nothing more.
                        lastColorPosition = -1;
                    }
                    // Restores the position after the 4-byte type read and any write, so the skip
                    // below is counted from the begin code.
                    fileStream.Position = i;
                }
                else if (code == OGLFileCode.ofcColor)
                {
                    // Stores the payload offset, one byte past the ofcColor code.
                    lastColorPosition = i + 1;
                }

                i += OSDReader.GetOGLCommandSizeByFileCode(code, oglVersion);
            }

            fileStream.Close();
        }

        /// <summary>
        /// A pending edit found during the SetLinesColorEx walk. Update overwrites the 12 colour
        /// bytes at StartIndex with the target colour. SetNew inserts a whole new colour record
        /// (code and ColorToSet) before the byte at StartIndex. StartIndex is an offset in the file
        /// as originally read.
        /// </summary>
        private struct ColorUpdateData
        {
            public int StartIndex;
            public ColorUpdateDataMode Mode;
            public Color? ColorToSet;
            
            public ColorUpdateData(int startIndex, ColorUpdateDataMode mode, Color? colorToSet = null)
            {
                StartIndex = startIndex;
                Mode = mode;
                ColorToSet = colorToSet;
            }

            public enum ColorUpdateDataMode
            {
                Update,
                SetNew
            }
        }

        /// <summary>
        /// Gives line primitives the target colour without changing the colour of non-line
        /// primitives. The walk tracks the colour in effect, where its payload starts, and how many
        /// line and non-line primitives have used it. Example: for records C T L T2 (colour,
        /// triangles, lines, triangles), L gets a new target-colour record inserted before it, and
        /// T2 gets C inserted before it to restore it. For C L L T, C's payload is overwritten in
        /// place and C is inserted before T.
        /// </summary>
        public static void SetLinesColorEx(string pathToOsd, Color color)
        {
            try
            {
                MLogger.Log($"Start set lines color: {pathToOsd}", LogLevels.Info, true);

                var binaries = File.ReadAllBytes(pathToOsd);

                // File.ReadAllBytes never returns null, so only an empty file stops here.
                if (binaries == null || binaries.Length == 0) return;

                var colorToSet = OSDReader.ColorToBytesArray(color);

                // The default colour is what is in effect before the stream has any colour record.
                var lastColor = PublicConstants.OSDDefaultColor;
                OGLFileCode code;
                var b4 = new byte[4];
                var positionByteCode = 0;

                var lastColorStartPosition = -1;
                var totalLinesInStream = 0;
                var totalOtherPrimitivesInStream = 0;

                var colorUpdateData = new List<ColorUpdateData>();
                void SetNewColor(int idx, Color newColor)
                {
                    colorUpdateData.Add(new ColorUpdateData(idx, ColorUpdateData.ColorUpdateDataMode.SetNew, newColor));
                    lastColor = newColor;
                    lastColorStartPosition = idx;
                    totalLinesInStream = 0;
                    totalOtherPrimitivesInStream = 0;
                } 
                void UpdateColor(int idx)
                {
                    colorUpdateData.Add(new ColorUpdateData(idx, ColorUpdateData.ColorUpdateDataMode.Update));
                }

                var offset = GetHeaderBytesCount(binaries, out var oglVersion);

                for (var i = offset; i < binaries.Length; i++)
                {
                    code = (OGLFileCode)binaries[i];

                    // moving to the byte next to the current code
                    positionByteCode = i + 1;
                    if (code == OGLFileCode.ofcBegin)
                    {
                        // The 4 bytes after the begin code hold the primitive type.
                        for (var j = 0; j < b4.Length; j++) b4[j] = binaries[positionByteCode + j];

                        var type = (PrimitiveTypes)OSDReader.GetInt8(b4, 0);

                        if (type == PrimitiveTypes.GL_LINES || type == PrimitiveTypes.GL_LINE_LOOP || type == PrimitiveTypes.GL_LINE_STRIP)
                        {
                            // Non-line primitives already use this colour, so the line gets its
                            // own record inserted before it. lastColor is then put back to the
                            // file's colour so that a later non-line primitive can restore it.
                            if (totalOtherPrimitivesInStream > 0)
                            {
                                var otherColor = lastColor;
                                SetNewColor(i, color);
                                lastColor = otherColor;
                            }
                            else if (totalLinesInStream == 0)
                            {
                                // The first primitive under this colour is a line, so the existing
                                // colour record can simply be overwritten.
                                UpdateColor(lastColorStartPosition);
                            }

                            totalLinesInStream++;
                        }
                        else
                        {
                            // Lines came earlier under a colour that is being changed to the
                            // target, so the colour from the file is re-inserted before this
                            // non-line primitive.
                            if (totalLinesInStream > 0)
                            {
                                SetNewColor(i, lastColor);
                            }
                            
                            totalOtherPrimitivesInStream++;
                        }
                    }
                    else if (code == OGLFileCode.ofcColor)
                    {
                        lastColor = OSDReader.GetColor(binaries, positionByteCode);
                        lastColorStartPosition = positionByteCode;
                        totalLinesInStream = 0;
                        totalOtherPrimitivesInStream = 0;
                    }

                    i += OSDReader.GetOGLCommandSizeByFileCode(code, oglVersion);
                }

                // Entries are recorded in file order. Each earlier insertion pushes the later
                // bytes back by 13 (one code byte plus 12 colour bytes), so colorOffset turns each
                // original StartIndex into its current position.
                var colorOffset = 0;
                for (var i = 0; i < colorUpdateData.Count; i++)
                {
                    var item = colorUpdateData[i];
                    if (item.Mode == ColorUpdateData.ColorUpdateDataMode.Update)
                    {
                        Array.Copy(colorToSet, 0, binaries, item.StartIndex + colorOffset, colorToSet.Length);
                    }
                    else if (item.Mode == ColorUpdateData.ColorUpdateDataMode.SetNew)
                    {
                        var colorBytes = OSDReader.ColorToBytesArray(item.ColorToSet.Value);
                        var newColorBytes = new byte[colorBytes.Length + 1];
                        newColorBytes[0] = (byte)OGLFileCode.ofcColor;
                        Array.Copy(colorBytes, 0, newColorBytes, 1, 12);

                        StructuresExtensions.InsertOtherArray(ref binaries, item.StartIndex + colorOffset, newColorBytes);
                        colorOffset += newColorBytes.Length;
                    }
                }


                // The file is rewritten only if everything above succeeded; on any exception it is
                // left unchanged and the error is logged.
                File.WriteAllBytes(pathToOsd, binaries);

                MLogger.Log("End set lines color", LogLevels.Info, true);
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
        }

        /// <summary>
        /// Decodes the buffer as UTF-8 and treats it as version 2 if the version-2 header string
        /// appears anywhere in it, otherwise version 1. The header length is then 105 bytes for
        /// version 2, matching what Create writes, or 165 for version 1.
        /// </summary>
        private static int GetHeaderBytesCount(byte[] buffer, out int oglVersion)
        {
            var detectionString = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
            oglVersion = detectionString.Contains(OSDReader.OSD_Header_v2) ? 2 : 1;
            var result = oglVersion == 1 ? 165 : 105;
            return result;
        }
    }
}
