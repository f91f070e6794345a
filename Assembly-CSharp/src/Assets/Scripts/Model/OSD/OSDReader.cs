/*
 * Parses OSD binary files, a stream of one-byte command codes each followed by a fixed-size
 * payload, into an OSDParseResult. It also encodes Unity vectors, colors, boxes and matrices back
 * into the same byte layouts. Read decodes the header to pick the format version and the start
 * offset, then walks the commands on a worker thread, building primitives and snap objects. When
 * that finishes, it groups the non-line primitives by color into submeshes of one Unity mesh. The
 * current vertex color and the fallback normal live in static fields that the parsing helpers
 * share during the walk. GetMatrixFromOSD scans the same command stream from disk only to find a
 * matrix, and relies on GetOGLCommandSizeByFileCode giving the same payload sizes that Read's
 * switch uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.SnapObjects;
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.Scripts.Model.OSD
{
    public class OSDReader
    {
        /// <summary>
        /// Color recorded on every vertex added after it is set. An ofcColor command replaces it,
        /// and each Read resets it to PublicConstants.OSDDefaultColor before walking the commands.
        /// </summary>
        private static Color CurrentColor;
        
        /// <summary>
        /// Version 2 files carry this text within their first 100 bytes; a file without it is
        /// treated as version 1.
        /// </summary>
        public static readonly string OSD_Header_v2 = "+TelbeRa: OpenGL stream file (version 2.00)";

        /// <summary>
        /// Last normal read by AddNormal; AddVertex copies it into any primitive whose normals have
        /// fallen behind its vertices.
        /// </summary>
        private static Vector3 SavedNormal = Vector3.zero;
        
        #region чтение осд 
        //манипчуляция векторами и матрицами на ходу. конвертация из решал в юньку, сабмеши
        public static async Task<OSDParseResult> Read(string pathToOsd) {
            // Assigned inside Task.Run and checked again after the await, so an empty file returns
            // early both from the lambda and from Read.
            byte [] data = null;

            var oglVersion = 1;
            var savedOsdMatrix = Matrix4x4.identity;
            var primitives = new List<Primitive>();
            var snapObjects = new List<ISnapObject>();
            
            // Only the byte parsing runs on a worker thread; the Unity Mesh is created after the
            // await. A missing file makes File.ReadAllBytes throw, and the exception surfaces from
            // this await.
            await Task.Run(() => {
                data = File.ReadAllBytes(pathToOsd);
                if (data == null || data.Length == 0)
                {
                    return;
                }

                CurrentColor = PublicConstants.OSDDefaultColor;
                // Null until an ofcBegin with a valid type arrives. While it is null, normal and
                // vertex payloads are stepped over but dropped, because AddNormal and AddVertex
                // return early.
                Primitive currentPrimitive = null;
                #region hardcoded

                // The first 100 bytes are decoded as UTF-8 text and searched for the version-2
                // header. Commands then start at byte 105 for version 2 and at byte 165 for
                // version 1.
                int initByte = 100; //возможно, от версии OGL не зависит и всегда надо искать версию в первых 100 байтах
                //это заголовок
                var version = System.Text.Encoding.UTF8.GetString(data, 0, initByte);
                //версия 1 заголовок занимает 165 байт
                oglVersion = version.Contains(OSD_Header_v2) ? 2 : 1;
                //version 2
                initByte = oglVersion == 1 ? 165 : 105;
                //с 105 байта загаловок того, что записано с итогового чтения сцен managers
                
                #endregion
                for (var i = initByte; i < data.Length; i++) {
                    var fileCode = data[i];

                    // i points at a command code byte and the handler reads the payload from i +
                    // 1. indentBytes moves i onto the last payload byte, so the loop's i++ lands
                    // on the next code. Example: an ofcVertex at 200 has payload 201–212, i
                    // becomes 212, and the next code is read at 213.
                    int indentBytes = 0;
                    switch ((OGLFileCode)fileCode) {
                        // The four payload bytes after ofcBegin hold the primitive type. A type of
                        // 10 or above yields null, so nothing is added and the following normals
                        // and vertices are dropped until the next ofcBegin.
                        case OGLFileCode.ofcBegin:
                            currentPrimitive = BeginPrimitive(data, i + 1);
                            if (currentPrimitive != null)
                                primitives.Add(currentPrimitive);
                            indentBytes = 4;
                            break;
                        // EndPrimitive rotates the vertices and normals of the same object that is
                        // already stored in primitives. Clearing currentPrimitive stops later
                        // vertices from attaching to it.
                        case OGLFileCode.ofcEnd:
                            EndPrimitive(currentPrimitive);
                            currentPrimitive = null;
                            indentBytes = 0;
                            break;
                        case OGLFileCode.ofcNormal:
                            AddNormal(data, i + 1, currentPrimitive);
                            indentBytes = 12;
                            break;
                        case OGLFileCode.ofcVertex:
                            AddVertex(data, i + 1, currentPrimitive); 
                            indentBytes = 12;
                            break;
                        // The payload is three 4-byte floats. The new color applies only to
                        // vertices that follow, not to ones already added.
                        case OGLFileCode.ofcColor:
                            CurrentColor = GetColor(data, i + 1);
                            indentBytes = 12;
                            break;
                        // Version 1 files have no payload for this code; version 2 files have one
                        // flag byte.
                        case OGLFileCode.ofcShadeWireMode: 
                            if (oglVersion == 1) {
                                indentBytes = 0;
                            }
                            else {
                                GetShareWireModeFlag(data, i + 1);
                                indentBytes = 1;
                            }
                            break;
                        // The box payload is eight 8-byte doubles: max xyz, min xyz, then two more
                        // values.
                        case OGLFileCode.ofcBox:
                            GetBoxMinMax(data, i + 1);
                            indentBytes = 64;
                            break;
                        // Each matrix command overwrites the previous one, so the result carries
                        // the last matrix in the file (16 doubles, 128 bytes).
                        case OGLFileCode.ofcMatrix: 
                            savedOsdMatrix = ByteArrToMatrix(data, i + 1);
                            indentBytes = 128;
                            break;

                        // A snap point is six doubles, position then rotation, converted from
                        // right-handed to left-handed coordinates before being stored.
                        case OGLFileCode.ofcAddSnapPoint:
                            var snapPoint = GetSnapPoint(data, i + 1);
                            snapObjects.Add(new SnapPoint(MathUtils.ConvertPositionRH2LH(snapPoint.position), MathUtils.ConvertAnglesRightCS2LeftCS(snapPoint.rotation)));
                            indentBytes = 48;
                            break;
                        // A snap line is nine doubles: a, b and rotation. It is dropped when a or
                        // b has a NaN or infinite component, but the full 72 bytes are still
                        // stepped over.
                        case OGLFileCode.ofcAddSnapLine:
                            var snapLine = GetSnapLine(data, i + 1);
                            if (!MathUtils.IsVectorInfinityOrNan(snapLine.a) && !MathUtils.IsVectorInfinityOrNan(snapLine.b))
                                snapObjects.Add(new SnapLine(MathUtils.ConvertPositionRH2LH(snapLine.a), MathUtils.ConvertPositionRH2LH(snapLine.b), MathUtils.ConvertAnglesRightCS2LeftCS(snapLine.rotation)));
                            indentBytes = 72;
                            break;
                        // A snap arc is thirteen doubles: position, rotation, angle, a and b. The
                        // angle passes through unconverted, and the arc is dropped if any of its
                        // four vectors is NaN or infinite.
                        case OGLFileCode.ofcAddSnapArc:  
                            var snapArc = GetSnapArc(data, i + 1);
                            if (!MathUtils.IsVectorInfinityOrNan(snapArc.position) && !MathUtils.IsVectorInfinityOrNan(snapArc.rotation) && !MathUtils.IsVectorInfinityOrNan(snapArc.a) && !MathUtils.IsVectorInfinityOrNan(snapArc.b))
                                snapObjects.Add(new SnapArc(
                                    MathUtils.ConvertPositionRH2LH(snapArc.position),
                                    MathUtils.ConvertAnglesRightCS2LeftCS(snapArc.rotation),
                                    snapArc.angle,
                                    MathUtils.ConvertPositionRH2LH(snapArc.a),
                                    MathUtils.ConvertPositionRH2LH(snapArc.b)
                                ));
                            indentBytes = 104;
                            break;
                        // Unlisted codes leave indentBytes at 0, so the walk moves on one byte and
                        // treats the next byte as a code.
                        default:
                            break;
                    }

                    i = i + indentBytes;
                }
            });
            
            // An empty file yields a result that holds an empty mesh and the short constructor's
            // defaults.
            if (data == null || data.Length == 0)
            {
                return new OSDParseResult(pathToOsd, new Mesh());
            }
            // UInt32 indices let the combined mesh exceed 65535 vertices.
            var unityMesh = new Mesh
            {
                name = "OSDReaderMesh-" + Path.GetFileNameWithoutExtension(pathToOsd),
                indexFormat = IndexFormat.UInt32
            };
            var lines = new List<Primitive>();
            // Holds one entry per distinct main color, and each entry collects the triangle
            // indices for one submesh. subMeshesColors holds the same colors in the same order.
            var primitivesForMeshConvert = new List<(Color mainColor, List<int> indices)>();//подмеши

            var subMeshesColors = new List<Color>();

            // Vertices, colors and normals of all non-line primitives are concatenated here, so
            // every submesh's indices refer into this one combined list.
            var motherMeshData = new MeshData();

            // Indices are offset by the vertex count before the primitive's vertices are appended.
            // Example: a red primitive with 4 vertices gets 0–3 and opens submesh 0. A blue one
            // with 3 vertices gets 4–6 and opens submesh 1. A later red primitive appends to
            // submesh 0 starting at 7.
            foreach (var primitive in primitives) {
                // Line primitives go into their own list and add nothing to motherMeshData or to
                // the submeshes.
                if (primitive.IsLine()) {
                    lines.Add(primitive);
                    continue;
                }

                var curColor = primitive.GetMainColor();
                // Colors are matched with Color ==. A color with no match opens a new submesh and
                // raises the mesh's submesh count by one.
                var index = primitivesForMeshConvert.FindIndex(c => c.mainColor == curColor);
                //если массив с цветами примитивов пуст, обнуляем индекс под новую модель
                if (index < 0 || primitivesForMeshConvert.Count == 0) {
                    subMeshesColors.Add(curColor);
                    primitivesForMeshConvert.Add((curColor, new List<int>()));
                    index = primitivesForMeshConvert.Count - 1;
                    unityMesh.subMeshCount++;
                }

                //Добавить индексы из текущего примитива в подмеш под соотв. цвет
                primitivesForMeshConvert[index].indices.AddRange(primitive.GetIndeces(true, motherMeshData.Vertices.Count));
                //Добавление данных из текущего примитива в общий меш

                motherMeshData.Vertices.AddRange(primitive.Vertices);
                // Colors and normals are appended together with the vertices, so the three lists
                // keep equal lengths. This relies on AddVertex padding the normals.
                motherMeshData.Colors.AddRange(primitive.Colors);
                motherMeshData.Normals.AddRange(primitive.Normals);
            }

            MeshExtensions.SetOptimizedMeshData(unityMesh, primitivesForMeshConvert, motherMeshData, lines);
            return new OSDParseResult(pathToOsd, unityMesh, subMeshesColors, lines, snapObjects, oglVersion, savedOsdMatrix);
        }

        /// <summary>
        /// Получить значение матрицы из файла осд.
        /// </summary>
        /// <param name="pathToOsd"></param>
        public static Matrix4x4 GetMatrixFromOSD(string pathToOsd) {
            // Returns identity when the file is missing or has no matrix command. Otherwise it
            // returns the first matrix found, whereas Read keeps the last one.
            var result = Matrix4x4.identity;
            if (!File.Exists(pathToOsd))
                return result;

            var header = new byte[100];
                
            #region then
            using (var fstream = new FileStream(pathToOsd, FileMode.Open, FileAccess.Read)) {
                fstream.Read(header, 0, header.Length);
                var headerStr = System.Text.Encoding.UTF8.GetString(header, 0, header.Length);
                
                var oglVersion = headerStr.Contains(OSD_Header_v2) ? 2 : 1;
                
                var start = oglVersion == 1 ? 165 : 105;

                // Seeks to each command code byte and reads it, then skips the payload by the size
                // that GetOGLCommandSizeByFileCode gives; the loop's i++ steps past the code byte
                // itself. These sizes must agree with Read's switch, or the scan lands inside a
                // payload.
                for (int i = start; i < fstream.Length; i++) {
                    fstream.Position = i;
                    var oglFileCode = fstream.ReadByte();
                    
                    if ((OGLFileCode)oglFileCode == OGLFileCode.ofcMatrix) {
                        // ReadByte has already moved past the code, so these 128 bytes are the 16
                        // matrix doubles, decoded from offset 0 of this buffer.
                        var matrixByteArray = new byte[128];
                        fstream.Read(matrixByteArray, 0, matrixByteArray.Length);
                        result = ByteArrToMatrix(matrixByteArray, 0);
                        fstream.Close();
                        return result;
                    }
                    i = i + GetOGLCommandSizeByFileCode((OGLFileCode)oglFileCode, oglVersion);
                }
            }
            #endregion

            return result;
        }

        #region byte[] to ...
        /// <summary>
        /// Reads six consecutive 8-byte doubles narrowed to float: position xyz at offsets 0, 8 and
        /// 16, and rotation xyz at 24, 32 and 40.
        /// </summary>
        private static (Vector3 position, Vector3 rotation) GetSnapPoint(byte[] data, int startIndex) {
            var position = new Vector3(GetFloat64(data, startIndex), 
                GetFloat64(data, startIndex + 8), 
                GetFloat64(data, startIndex + 16));
            var rotation = new Vector3(GetFloat64(data, startIndex + 24),
                GetFloat64(data, startIndex + 32),
                GetFloat64(data, startIndex + 40));
            return (position, rotation);
        }

        /// <summary>
        /// Добавляет нормаль к текущему примитиву
        /// </summary>
        /// <param name="data">полный массив байтов</param>
        /// <param name="startIndex">индекс в массиве data, с которого начинаются координаты x,y,z нормали</param>
        /// <param name="prim">текущий примитив</param>
        private static void AddNormal(byte[] data, int startIndex, Primitive prim) {
            // Without an open primitive the normal is ignored and SavedNormal keeps its old value.
            if (prim == null)
                return;

            var x = GetFloat32(data, startIndex);
            var y = GetFloat32(data, startIndex + 4);
            var z = GetFloat32(data, startIndex + 8); 

            var normal = new Vector3(x, y, z);
            prim.Normals.Add(normal);
            SavedNormal = normal; //костыль. Если вершин больше, чем векторов нормалей, то берем последнюю нормаль -.- Без этого была бага.
        }

        /// <summary>
        /// Добавляет вершину к текущему примитиву
        /// </summary>
        /// <param name="data">полный массив байтов</param>
        /// <param name="startIndex">индекс в массиве data, с которого начинаются координаты x,y,z вершины</param>
        /// <param name="prim">текущий примитив</param>
        private static void AddVertex(byte[] data, int startIndex, Primitive prim) {
            // Every vertex also records the current color, so Colors stays index-aligned with
            // Vertices.
            if (prim == null)
                return;

            var x = GetFloat32(data, startIndex);
            var y = GetFloat32(data, startIndex + 4);
            var z = GetFloat32(data, startIndex + 8);
            
            prim.Colors.Add(CurrentColor);
            prim.Vertices.Add(new Vector3(x, y, z));
            
            // Pads the normals up to the vertex count. Example: normal N followed by three
            // vertices gives normals [N, N, N], the first from AddNormal and the other two from
            // SavedNormal.
            if (prim.Normals.Count < prim.Vertices.Count) {
                prim.Normals.Add(SavedNormal);
            }
        }

        /// <summary>
        /// Получает цвет
        /// </summary>
        /// <param name="data">полный массив байт</param>
        /// <param name="startIndex">индекс в массиве data, с которого начинаются значения цвета R,G и B</param>
        /// <returns></returns>
        public static Color GetColor(byte[] data, int startIndex) {
            // Reads three 4-byte floats and fixes alpha at 1; ColorToBytesArray writes the same
            // 12-byte layout.
            var r = GetFloat32(data, startIndex);
            var g = GetFloat32(data, startIndex + 4);
            var b = GetFloat32(data, startIndex + 8);
            return new Color(r, g, b, 1);
        }

        /// <summary>
        /// Получает rect box, сохраненный в файле
        /// </summary>
        /// <param name="data">полный массив байтов</param>
        /// <param name="startIndex">индекс, с которого начинаются максимальный и минимальный поинт бокса</param>
        /// <returns></returns>
        private static (Vector3 max, Vector3 min) GetBoxMinMax(byte[] data, int startIndex) {
            // Reads eight doubles: max xyz, min xyz, then two values that are read but not
            // returned.
            var values = GetFloatArray(data, startIndex, 64);

            var max = new Vector3(values[0], values[1], values[2]);
            var min = new Vector3(values[3], values[4], values[5]);

            var notUsedX = values[6];
            var notUsedY = values[7];
            
            return (max, min);
        }

        /// <summary>
        /// Получает снап-линию, сохраненную в файле
        /// </summary>
        private static (Vector3 a, Vector3 b, Vector3 rotation) GetSnapLine(byte[] data, int startIndex) {
            // Reads nine doubles in the order a, b, rotation; GetFloatArray leaves its remaining
            // slots at zero.
            var values = GetFloatArray(data, startIndex, 72);
            var a = new Vector3(values[0], values[1], values[2]);
            var b = new Vector3(values[3], values[4], values[5]);
            var rot = new Vector3(values[6], values[7], values[8]);
            return (a, b, rot);
        }

        /// <summary>
        /// Получает снап-дугу, сохраненную в файле
        /// </summary>
        private static (Vector3 position, Vector3 rotation, float angle, Vector3 a, Vector3 b) GetSnapArc(byte[] data, int startIndex) {
            // Reads thirteen doubles: position, rotation, angle, then the endpoints a and b.
            var values = GetFloatArray(data, startIndex, 104);
            var position = new Vector3(values[0], values[1], values[2]);
            var rotation = new Vector3(values[3], values[4], values[5]);
            var angle = values[6];
            var a = new Vector3(values[7], values[8], values[9]); //xyz
            var b = new Vector3(values[10], values[11], values[12]); //xyz
            return (position, rotation, angle, a, b);
        }

        /// <summary>
        /// The values are laid out column by column, so the first four doubles form column 0.
        /// Elements 12–14 land in column 3, where Unity keeps a transform's translation.
        /// GetDoubleArrayFromMatrix writes the same order.
        /// </summary>
        private static Matrix4x4 ByteArrToMatrix(byte[] data, int startIndex) {
            var matrixArr = GetFloatArray(data, startIndex, 128);
            var result = new Matrix4x4();
            result.SetColumn(0, new Vector4(matrixArr[0], matrixArr[1], matrixArr[2], matrixArr[3]));
            result.SetColumn(1, new Vector4(matrixArr[4], matrixArr[5], matrixArr[6], matrixArr[7]));
            result.SetColumn(2, new Vector4(matrixArr[8], matrixArr[9], matrixArr[10], matrixArr[11]));
            result.SetColumn(3, new Vector4(matrixArr[12], matrixArr[13], matrixArr[14], matrixArr[15]));
            return result;
        }
        #endregion


        #region primitives commands
        /// <summary>
        /// Создает новый примитив, определяя его по коду после ofcBegin
        /// </summary>
        /// <param name="data">полный массив байтов</param>
        /// <param name="startIndex">индекс в массиве data, с которого начинается тип примитива</param>
        private static Primitive BeginPrimitive(byte[] data, int startIndex) {
            // Reads four bytes at startIndex as an Int32. Types of 10 and above give null, which
            // Read treats as no open primitive.
            var type = GetInt8(data, startIndex);

            if (type >= 10)
                return null;

            var newPrimitive = new Primitive((PrimitiveTypes)type);
            return newPrimitive;
        }

        /// <summary>
        /// Завершает работу с примитивом. В методе происходит манипуляция вершинами - умножение на матрицу (они уже были умножены в рассчетах до)
        /// </summary>
        private static Primitive EndPrimitive(Primitive primitive) {
            // Returns null for null input, so an ofcEnd with no open primitive changes nothing.
            if (primitive == null)
                return null;

            var model = new List<Vector3>();

            // MultiplyVector maps (x, y, z) to (-z, x, y) and ignores the fourth row, so no
            // translation is applied. Example: (1, 2, 3) becomes (-3, 1, 2). Normals get the same
            // rotation, so they stay consistent with the vertices.
            var matrix = new Matrix4x4();
            matrix.SetRow(0, new Vector4(0, 0, -1, 0));
            matrix.SetRow(1, new Vector4(1, 0, 0, 0));
            matrix.SetRow(2, new Vector4(0, 1, 0, 0));
            matrix.SetRow(3, new Vector4(0, 0, 0, 1));

            for (var i = 0; i < primitive.Vertices.Count; i++) {
                model.Add(matrix.MultiplyVector(primitive.Vertices[i]));
            }

            var normals = new List<Vector3>();
            for (var i = 0; i < primitive.Normals.Count; i++) {
                normals.Add(matrix.MultiplyVector(primitive.Normals[i]));
            }
            primitive.Normals = normals;

            primitive.Vertices = model;
            return primitive;
        }

        /// <summary>
        /// Получить ofcShadeWireMode флаг, не используется
        /// </summary>
        /// <param name="data">полный массив байтов</param>
        /// <param name="startIndex"></param>
        private static bool GetShareWireModeFlag(byte[] data, int startIndex) {
            // True only when the byte exists and equals 1. An index past the array end gives false
            // instead of throwing.
            return data.Length > startIndex && data[startIndex] == 1;
        }
        #endregion


        /// <summary>
        /// Получает размер OGL-команды по коду файла в байтах
        /// </summary>
        public static int GetOGLCommandSizeByFileCode(OGLFileCode oglFileCode, int oglVersion) {
            // Payload sizes in bytes, not counting the code byte. ofcShadeWireMode carries a
            // payload only in version 2, and unknown codes count as 0.
            switch (oglFileCode)
            {
                case OGLFileCode.ofcBegin:
                    return 4;
                case OGLFileCode.ofcEnd:
                    return 0;
                case OGLFileCode.ofcNormal:
                    return 12;
                case OGLFileCode.ofcVertex:
                    return 12;
                case OGLFileCode.ofcColor:
                    return 12;
                case OGLFileCode.ofcShadeWireMode:
                    return oglVersion == 1 ? 0 : 1;
                case OGLFileCode.ofcBox:
                    return 64;
                case OGLFileCode.ofcMatrix:
                    return 128;
                //Добавлены с OSD версии 2.0
                case OGLFileCode.ofcAddSnapPoint:
                    return 48;
                case OGLFileCode.ofcAddSnapLine:
                    return 72;
                case OGLFileCode.ofcAddSnapArc:
                    return 104;
                default:
                    break;
            }
            return 0;
        }

        #endregion

        #region data from Unity3d

        /// <summary>
        /// Drops alpha; the 12 bytes match what GetColor reads back as an opaque color.
        /// </summary>
        public static byte[] ColorToBytesArray(Color color)
        {
            return Vector3ToBytesArray(new Vector3(color.r, color.g, color.b));
        }

        public static byte[] Vector3ToBytesArray(Vector3 v3) {
            // Copies the raw bytes of three floats in the machine's byte order, the same 12-byte
            // layout that GetFloat32 reads for vertices and colors.
            var bytes = new float[] {v3.x, v3.y, v3.z};
            var byteArray = new byte[bytes.Length * 4]; // 1 float = 4 байта
            System.Buffer.BlockCopy(bytes, 0, byteArray, 0, byteArray.Length);
            return byteArray;
        }

        #endregion

        #region data to ...

        /// <summary>
        /// Преобразовывает byte[] в float с начального индекса в массиве. Отсчет из первого байта с данным индексом.
        /// В данном проекте использовалось для получения Float64 из OSD файла.
        /// </summary>
        /// <returns></returns>
        private static float GetFloat64(byte[] data, int startIndex) {
            // The 8-byte double is narrowed to float, so digits beyond float precision are rounded
            // away.
            return (float)System.BitConverter.ToDouble(data, startIndex);
        }

        /// <summary>
        /// Преобразовывает byte[] в float
        /// </summary>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private static float GetFloat32(byte[] data, int startIndex) {
            // Array.Copy throws if fewer than four bytes remain from startIndex.
            var floatBytes = new byte[4];
            System.Array.Copy(data, startIndex, floatBytes, 0, 4);
            return System.BitConverter.ToSingle(floatBytes, 0);
        }

        /// <summary>
        /// Преобразовывает byte[] в float[]
        /// </summary>
        /// <returns></returns>
        private static float[] GetFloatArray(byte[] data, int startIndex, int size) {
            // The result always has 16 slots: size/8 doubles are read and the rest stay 0, so size
            // must be at most 128. Example: size 72 fills slots 0–8.
            var matrix = new float[16];
            int counter = 0;
            for (var i = startIndex; i < startIndex + size; i += 8) {
                matrix[counter] = GetFloat64(data, i);
                counter++;
            }
            return matrix;
        }

        /// <summary>
        /// Writes columns 0–3 in turn, four values each, in the order ByteArrToMatrix reads them.
        /// </summary>
        public static double[] GetDoubleArrayFromMatrix(Matrix4x4 m4) {
            var result = new double[16];
            for (int i = 0; i < result.Length; i+=4)
            {
                var column = m4.GetColumn(i / 4);
                result[i] = column.x;
                result[i + 1] = column.y;
                result[i + 2] = column.z;
                result[i + 3] = column.w;
            }
            return result;
        }

        public static double[] GetDoubleArrayFromBox(Vector3 max, Vector3 min)
        {
            // Eight values to match the 64-byte box payload, with zeros in the two trailing slots
            // that GetBoxMinMax does not return.
            return new double[] { max.x, max.y, max.z, min.x, min.y, min.z, 0, 0 };
        }

        /// <summary>
        /// Массив floatов в массив byte.
        /// В данном проекте использовалось для записи матрицы в осд-файл
        /// </summary>
        public static byte[] FloatArrToBytes(double[] arr) {
            // Each double becomes its 8 BitConverter bytes in machine order, so 16 values give the
            // 128-byte matrix payload and 8 give the 64-byte box payload.
            var result = new byte[arr.Length * 8]; // 1 double - 8 байтов
            for (int counter = 0; counter < arr.Length; counter++) {
                var doubleBytes = System.BitConverter.GetBytes(arr[counter]);
                for (int i = 0; i < doubleBytes.Length; i++) {
                    result[counter * 8 + i] = doubleBytes[i];
                }
            }
            return result;
        }
        
        /// <summary>
        /// Получить  Int8 в формате Int32 (int).
        /// </summary>
        /// <returns></returns>
        public static int GetInt8(byte[] data, int startIndex) {
            // Reads four bytes starting at startIndex as an Int32, which matches the 4-byte
            // ofcBegin payload step in Read.
            return System.BitConverter.ToInt32(data, startIndex);
        }

        #endregion
    }
}
