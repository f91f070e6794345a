/*
 * A static toolbox of numeric helpers for a Unity scene. It covers float parsing and decimal
 * rounding, conversion of positions, angles and matrices between a right-handed frame and Unity's
 * left-handed one, and conversion among rotation matrices, quaternions, rotation vectors and
 * several Euler and fixed-angle sequences. Most methods are pure functions of their arguments; the
 * exceptions write to a Transform or a GameObject's scale, log through MLogger, or read the
 * calculation accuracy from SettingsContext. The helpers build on each other: the Transform
 * setters go through the Extract methods, the Fixed-angle extractors reuse the Euler ones, and
 * rounding everywhere funnels into RoundFloat, so a change there reaches parsing, rotation-vector
 * output and quaternion rounding at once. Matrices use Unity's m<row><column> indexing, with
 * translation in the last column.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using UnityEngine;

#endregion

namespace Assets.Scripts.Common.Utils
{
    /// <summary>
    /// Матричные преобразования с координатами в мировой ПДСК,
    /// с целью упрощения перевода в ЛДСК и UDSK трансформ, аналоги
    /// объектов unity находятся в скрипте TransformManager
    /// </summary>
    public static class MathUtils
    {
        /// <summary>
        /// Returns false with parsedVal 0 for null or unparsable text, otherwise true with the
        /// parsed value. Both '.' and ',' are accepted as the decimal mark, so "3.5" and "3,5" both
        /// give 3.5.
        /// </summary>
        public static bool ParseStrToFloat(string value, out float parsedVal)
        {
            bool parsed = false;
            parsedVal = 0;

            if (value == null)
            {
                return parsed;
            }

            // A new culture object is built on each call and its decimal separator forced to a
            // comma. This pairs with the Replace below, which turns every dot in the input into a
            // comma before parsing.
            CultureInfo forceCommaFormat = new CultureInfo("en");
            forceCommaFormat.NumberFormat.NumberDecimalSeparator = ",";

            value = value.Replace('.', ',');

            float tempParse;
            if (float.TryParse(value, NumberStyles.Any, forceCommaFormat, out tempParse))
            {
                parsed = true;
                parsedVal = tempParse;
            }

            return parsed;
        }

        /// <summary>
        /// Parses like ParseStrToFloat, then rounds through RoundFloat. On failure parsedVal stays
        /// 0 and rounding is skipped. Example: "1.005" with the default 2 decimals parses to 1.005f
        /// and comes back as 1.01.
        /// </summary>
        public static bool ParseRoundStr(string value, out float parsedVal, int decimals = 2)
        {
            parsedVal = 0f;
            float tmpFloat;
            bool res = ParseStrToFloat(value, out tmpFloat);

            if (res)
            {
                parsedVal = RoundFloat(tmpFloat, decimals);
            }

            return res;
        }

        /// <summary>
        /// NaN returns 0 without logging. Values the decimal cast cannot hold, such as infinities,
        /// throw inside the try, are logged through MLogger.Error and also return 0. A result of 0
        /// may therefore also stand for NaN or out-of-range input.
        /// </summary>
        public static float RoundFloat(float value, int decimals = 2)
        {
            try
            {
                if (!float.IsNaN(value))
                {
                    // Rounding goes through decimal with MidpointRounding.AwayFromZero, so 2.345f
                    // becomes 2.35 and -2.345f becomes -2.35.
                    return (float) Math.Round((decimal) value, decimals, MidpointRounding.AwayFromZero);
                }
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return 0;
        }

        /// <summary>
        /// Rounds to 2 decimals, then formats with Convert.ToString, which uses the current thread
        /// culture, so the decimal mark in the text depends on that culture.
        /// </summary>
        public static string RoundFloatToString(float value)
        {
            return Convert.ToString(RoundFloat(value));
        }

        /// <summary>
        /// Extension form without rounding; formatting is culture-dependent in the same way as
        /// RoundFloatToString.
        /// </summary>
        public static string FloatToString(this float value)
        {
            return Convert.ToString(value);
        }

        /// <summary>
        /// Builds consecutive indices starting at offset. A positive offset shortens the array to
        /// count - offset entries, so count 6 with offset 2 gives [2, 3, 4, 5]. Offset 0 gives [0
        /// .. count-1], and a zero or negative offset keeps count entries. A positive offset larger
        /// than count would make the array length negative.
        /// </summary>
        public static int[] GenerateSimpleTriangles(int count, int offset = 0)
        {
            var result = new int[offset > 0 ? count - offset : count];
            for (var i = 0; i < result.Length; ++i)
            {
                result[i] = offset + i;
            }

            return result;
        }

        /// <summary>
        /// Vector overload; the components are right-handed angles in degrees, passed on unchanged.
        /// </summary>
        public static Quaternion GetRotationQuaternionRightCS(Vector3 euler)
        {
            return GetRotationQuaternionRightCS(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// удобнее использовать, если есть матрица - переводим в ЛДСК и
        /// генерим кватернион
        /// </summary>
        /// <param name="angleX_RigthCS"></param>
        /// <param name="angleY_RigthCS"></param>
        /// <param name="angleZ_RigthCS"></param>
        /// <returns></returns>
        public static Quaternion GetRotationQuaternionRightCS(float angleX_RigthCS, float angleY_RigthCS,
            float angleZ_RigthCS)
        {
            // Unity's world unit axes serve as the rotation axes when no custom axes are supplied.
            var xVector = Vector3.right;
            var yVector = Vector3.up;
            var zVector = Vector3.forward;

            return GetRotationQuaternionRightCS(angleX_RigthCS, angleY_RigthCS, angleZ_RigthCS, xVector, yVector,
                zVector);
        }

        /// <summary>
        /// Converts the right-handed angles with ConvertAnglesRightCS2LeftCS and turns each
        /// left-handed component into an AngleAxis rotation in degrees. Example: right-handed (10,
        /// 20, 30) becomes left-handed (-20, -30, 10). The product qX * qY * qZ then applies 10°
        /// about zVector first, then -20° about xVector, then -30° about yVector.
        /// </summary>
        public static Quaternion GetRotationQuaternionRightCS(float angleX_RigthCS, float angleY_RigthCS,
            float angleZ_RigthCS, Vector3 xVector, Vector3 yVector, Vector3 zVector)
        {
            // для начала получаем углы в ЛДСК
            var anglesLeftCS = ConvertAnglesRightCS2LeftCS(angleX_RigthCS, angleY_RigthCS, angleZ_RigthCS);

            // получаем углы в кватернионах
            var qX = Quaternion.AngleAxis(anglesLeftCS.y, yVector);
            // qX above rotates by the converted y component about yVector, and qY rotates by the
            // converted x component about xVector. Keep that pairing in mind when changing the
            // product order.
            var qY = Quaternion.AngleAxis(anglesLeftCS.x, xVector);
            var qZ = Quaternion.AngleAxis(anglesLeftCS.z, zVector);

            // получаем в результате один кватернион
            return qX * qY * qZ;
        }

        /// <summary>
        /// Extension form of the right-to-left angle conversion; the mapping is described on the
        /// float overload.
        /// </summary>
        public static Vector3 ConvertAnglesRightCS2LeftCS(this Vector3 input)
        {
            return ConvertAnglesRightCS2LeftCS(input.x, input.y, input.z);
        }

        /// <summary>
        /// Extension form of the left-to-right angle conversion.
        /// </summary>
        public static Vector3 ConvertAnglesLeftCS2RightCS(this Vector3 input)
        {
            return ConvertAnglesLeftCS2RightCS(input.x, input.y, input.z);
        }

        /// <summary>
        /// перевести углы между правосторонней и левосторонней ДСК
        /// </summary>
        /// <param name="angleX_RH"></param>
        /// <param name="angleY_RH"></param>
        /// <param name="angleZ_RH"></param>
        /// <returns></returns>
        public static Vector3 ConvertAnglesRightCS2LeftCS(float angleX_RH, float angleY_RH, float angleZ_RH)
        {
            float tX = angleX_RH;
            float tY = angleY_RH;
            float tZ = angleZ_RH;

            // Maps right-handed angles (x, y, z) to left-handed (-y, -z, x). This is the same axis
            // permutation as ConvertPositionRH2LH, (y, z, -x), with every sign flipped. That
            // position map has determinant -1, and a reflection reverses the sense of rotation.
            // Example: (10, 20, 30) becomes (-20, -30, 10).
            return new Vector3(-tY, -tZ, tX);
        }

        /// <summary>
        /// перевести углы левосторонней ДСК в праововстроннюю
        /// </summary>
        /// <param name="angleX_LH"></param>
        /// <param name="angleY_LH"></param>
        /// <param name="angleZ_LH"></param>
        /// <returns></returns>
        public static Vector3 ConvertAnglesLeftCS2RightCS(float angleX_LH, float angleY_LH, float angleZ_LH)
        {
            float tX = angleX_LH;
            float tY = angleY_LH;
            float tZ = angleZ_LH;

            // Exact inverse of ConvertAnglesRightCS2LeftCS: (x, y, z) maps to (z, -x, -y), so
            // (-20, -30, 10) goes back to (10, 20, 30).
            return new Vector3(tZ, -tX, -tY);
        }

        /// <summary>
        /// перевести из ПДСК в ЛДСК
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="z"></param>
        /// <returns></returns>
        public static Vector3 ConvertPositionRightCS2LeftCS(float x, float y, float z)
        {
            // Packs the coordinates and delegates to ConvertPositionRH2LH, so (1, 2, 3) becomes
            // (2, 3, -1).
            Vector3 origin = new Vector3(x, y, z);
            Vector3 newPos = ConvertPositionRH2LH(origin);
            return newPos;
        }

        #region без применения матриц, тупой пересчет

        /// <summary>
        /// перевести из ЛДСК в ПДСК:
        /// это тупой способ, не матричный подход
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static Vector3 ConvertPositionLH2RH(this Vector3 pos)
        {
            // Inverse of ConvertPositionRH2LH: left-handed (x, y, z) becomes right-handed (-z, x,
            // y), so (2, 3, -1) returns to (1, 2, 3).
            return new Vector3(-pos.z, pos.x, pos.y);
        }

        /// <summary>
        /// перевести из ПДСК в ЛДСК:
        /// это тупой способ, не матричный подход
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static Vector3 ConvertPositionRH2LH(this Vector3 pos)
        {
            // Right-handed y goes to left-handed x, z to y (Unity's up axis), and x to -z.
            // Example: (1, 2, 3) becomes (2, 3, -1). The map's determinant of -1 is what flips
            // handedness.
            return new Vector3(pos.y, pos.z, -pos.x);
        }

        #endregion

        #region Новые функции работы с матрицами (пока не задействованы для простого перекидывания)
        
        /// <summary>
        /// получить матрицу левой ДСК на основе матрицы ПДСК:
        /// берется исходная матрица левой ДСК, перемножается на
        /// эту матрицу и результатом получается соотвествденные 
        /// значения матрицы левой ДСК
        /// 
        /// ВНИМАНИЕ! Эта матрица получается в том случае, если мы находимся
        /// в пространсве правой ДСК
        /// </summary>
        /// <param name="leftM4"></param>
        /// <returns></returns>
        public static Matrix4x4 Convert_Matrix_LeftToRight(this Matrix4x4 leftM4)
        {
            // A Matrix4x4 created with new is all zeros, so every row is set explicitly. These
            // rows encode the ConvertPositionLH2RH mapping (x, y, z) to (-z, x, y), with w kept at
            // 1.
            Matrix4x4 convertValues = new Matrix4x4();
            convertValues.SetRow(0, new Vector4(0, 0, -1, 0));
            convertValues.SetRow(1, new Vector4(1, 0, 0, 0));
            convertValues.SetRow(2, new Vector4(0, 1, 0, 0));
            convertValues.SetRow(3, new Vector4(0, 0, 0, 1));
            
            // The input is multiplied by the conversion matrix on both the left and the right (C *
            // M * C). Operand order matters because matrix products do not commute.
            return (convertValues * leftM4 * convertValues);
        }
        
        /// <summary>
        /// получить матрицу ПДСК на основе матрицы левой ДСК:
        /// берется исходная матрица правой ДСК, перемножается на
        /// эту матрицу и результатом получается соотвествденные 
        /// значения матрицы ЛДСК
        /// 
        /// ВНИМАНИЕ! Эта матрица получается в том случае, если мы находимся
        /// в пространсве левой ДСК
        /// </summary>
        /// <param name="leftM4"></param>
        /// <returns></returns>
        public static Matrix4x4 Convert_Matrix_RightToLeft(this Matrix4x4 leftM4)
        {
            // These rows encode the ConvertPositionRH2LH mapping (x, y, z) to (y, z, -x), the
            // inverse of the rows in Convert_Matrix_LeftToRight.
            Matrix4x4 convertValues = new Matrix4x4();
            convertValues.SetRow(0, new Vector4(0, 1, 0, 0));
            convertValues.SetRow(1, new Vector4(0, 0, 1, 0));
            convertValues.SetRow(2, new Vector4(-1, 0, 0, 0));
            convertValues.SetRow(3, new Vector4(0, 0, 0, 1));
            
            // Same C * M * C product as Convert_Matrix_LeftToRight, with this method's conversion
            // matrix on both sides.
            return (convertValues * leftM4 * convertValues);
        }
        
        /// <summary>
        /// получить матрицу из массива из 16 значений (построчно)
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        public static Matrix4x4 DoubleArray16ToMatrix(this double[] array)
        {
            // Narrows each double to float for a Unity row vector, so precision beyond float is
            // lost.
            Vector4 GetV4FromValues(double v0, double v1, double v2, double v3)
            {
                return new Vector4((float) v0, (float) v1, (float) v2, (float) v3);
            }

            // Null or empty input returns the identity matrix unchanged.
            Matrix4x4 result = Matrix4x4.identity;
            if (array != null && array.Length != 0)
            {
                // Reads the array row by row: elements 0-3 become row 0, 4-7 row 1, and so on.
                // Elements 3, 7 and 11 therefore land in the translation column. A non-empty array
                // must hold at least 16 values, or indexing throws.
                result.SetRow(0, GetV4FromValues(array[0], array[1], array[2], array[3]));
                result.SetRow(1, GetV4FromValues(array[4], array[5], array[6], array[7]));
                result.SetRow(2, GetV4FromValues(array[8], array[9], array[10], array[11]));
                result.SetRow(3, GetV4FromValues(array[12], array[13], array[14], array[15]));
            }

            return result;
        }

        /// <summary>
        /// Writes the matrix's translation, rotation and, optionally, scale into the transform's
        /// local values, each taken from the matching Extract method.
        /// </summary>
        public static void SetTransformFromLocalMatrix(this Transform transform, Matrix4x4 matrix,
            bool setScale = true)
        {
            transform.localPosition = ExtractTranslationFromMatrix(matrix);
            transform.localRotation = ExtractRotationFromMatrix(matrix);
            if (setScale)
            {
                transform.localScale = ExtractScaleFromMatrix(matrix);
            }
        }

        /// <summary>
        /// Like SetTransformFromLocalMatrix, but assigns world position and rotation. The scale
        /// read from the matrix columns still goes to localScale.
        /// </summary>
        public static void SetTransformFromWorldMatrix(this Transform transform, Matrix4x4 worldMatrix,
            bool setScale = true)
        {
            transform.position = ExtractTranslationFromMatrix(worldMatrix);
            transform.rotation = ExtractRotationFromMatrix(worldMatrix);
            if (setScale)
            {
                transform.localScale = ExtractScaleFromMatrix(worldMatrix);
            }
        }

        /// <summary>
        /// Reads the last column (m03, m13, m23), which is where GetTranslationMatrix places the
        /// position.
        /// </summary>
        public static Vector3 ExtractTranslationFromMatrix(this Matrix4x4 matrix)
        {
            Vector3 translate;
            translate.x = matrix.m03;
            translate.y = matrix.m13;
            translate.z = matrix.m23;
            return translate;
        }

        /// <summary>
        /// преобразование кватерниона из матрицы
        /// Примечание: удобно использовать, чтобы получить кватернион
        /// из параметров япон-системы
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static Quaternion ExtractRotationFromMatrix(this Matrix4x4 matrix)
        {
            // The quaternion is derived from the upper 3x3 block and then normalized to unit
            // length before it is returned.
            var res = Matrix4x4ToQuaternion(matrix);
            res.Normalize();
            return res;
        }

        /// <summary>
        /// получение масштаба
        /// </summary>
        /// <param name="matrix"></param>
        /// <returns></returns>
        public static Vector3 ExtractScaleFromMatrix(this Matrix4x4 matrix)
        {
            // Each scale component is the length of one matrix column. For a TRS matrix the
            // rotation does not change column lengths, so a scale of (2, 3, 4) comes back as (2,
            // 3, 4). Signs are lost: a negative scale comes back positive.
            Vector3 scale;
            scale.x = new Vector4(matrix.m00, matrix.m10, matrix.m20, matrix.m30).magnitude;
            scale.y = new Vector4(matrix.m01, matrix.m11, matrix.m21, matrix.m31).magnitude;
            scale.z = new Vector4(matrix.m02, matrix.m12, matrix.m22, matrix.m32).magnitude;
            return scale;
        }

        /// <summary>
        /// использовать, когда необходимо получить матрицу из кватерниона
        /// </summary>
        /// <param name="q"></param>
        /// <param name="normalize"></param>
        /// <returns></returns>
        public static Matrix4x4 QuaternionToMatrix4x4(Quaternion q, bool normalize = true)
        {
            // Unpacks the quaternion into a Vector4 laid out as (x, y, z, w) and uses the vector
            // overload.
            return QuaternionToMatrix4x4(new Vector4(q.x, q.y, q.z, q.w), normalize);
        }

        /// <summary>
        /// переекгодник из vector кватерниона в матрицу
        /// без округлений и со всеми остальными махинациями
        /// </summary>
        /// <param name="quatVector4"></param>
        /// <param name="normalize"></param>
        /// <returns></returns>
        public static Matrix4x4 QuaternionToMatrix4x4(Vector4 quatVector4, bool normalize = true)
        {
            // Starting from identity keeps the translation column and bottom row of a pure
            // rotation matrix; only the upper 3x3 is overwritten.
            Matrix4x4 matrix = Matrix4x4.identity;

            double x, y, z, w;
            x = quatVector4.x;
            y = quatVector4.y;
            z = quatVector4.z;
            w = quatVector4.w;

            // The terms below assume a unit quaternion; without normalization the 3x3 block is not
            // a pure rotation.
            if (normalize)
            {
                //*************************//для расчета вектора трансляции сложно, если кватернион не нормирован

                //*******************save
                double len = Math.Sqrt(x * x + y * y + z * z + w * w);

                // A zero quaternion skips the division. Every term below then reduces to identity
                // values, so the result is the identity matrix.
                if (len > 0)
                {
                    x /= len;
                    y /= len;
                    z /= len;
                    w /= len;
                }

                //*******************end save
            }

            // Unit-quaternion rotation terms, computed in double and narrowed to float. Example: q
            // = (0, 0, 0.7071, 0.7071) gives m00 = 0, m01 = -1, m10 = 1 and m11 = 0, a 90° turn
            // about z.
            matrix.m00 = (float) (1 - 2 * (y * y + z * z));
            matrix.m01 = (float) (2 * (x * y - z * w));
            matrix.m02 = (float) (2 * (x * z + y * w));

            matrix.m10 = (float) (2 * (x * y + z * w));
            matrix.m11 = (float) (1 - 2 * (x * x + z * z));
            matrix.m12 = (float) (2 * (z * y - x * w));

            matrix.m20 = (float) (2 * (x * z - y * w));
            matrix.m21 = (float) (2 * (z * y + x * w));
            matrix.m22 = (float) (1 - 2 * (x * x + y * y));

            return matrix;
        }

        /// <summary>
        /// кватернион из матрицы
        /// </summary>
        /// <param name="rotMatrix"></param>
        /// <param name="cutValues"></param>
        /// <returns></returns>
        public static Quaternion Matrix4x4ToQuaternion(Matrix4x4 rotMatrix, bool cutValues = false)
        {
            // The branch is chosen by whichever of the trace or a diagonal element is largest.
            // This keeps the square root and the divisor S well away from zero.
            float x = 0;
            float y = 0;
            float z = 0;
            float w = 0;
            // Example: the identity matrix has trace 3, so S = 4, w = 1 and x = y = z = 0.
            float tr = rotMatrix.m00 + rotMatrix.m11 + rotMatrix.m22;
            if (tr > 0)
            {
                float S = Mathf.Sqrt(tr + 1f) * 2;
                w = 0.25f * S;
                x = (rotMatrix.m21 - rotMatrix.m12) / S;
                y = (rotMatrix.m02 - rotMatrix.m20) / S;
                z = (rotMatrix.m10 - rotMatrix.m01) / S;
            }
            else if ((rotMatrix.m00 > rotMatrix.m11) & (rotMatrix.m00 > rotMatrix.m22))
            {
                // m00 is the largest diagonal entry here, so x comes from the square root and the
                // other components are divided by S.
                float S = Mathf.Sqrt(1f + rotMatrix.m00 - rotMatrix.m11 - rotMatrix.m22) * 2;
                w = (rotMatrix.m21 - rotMatrix.m12) / S;
                x = 0.25f * S;
                y = (rotMatrix.m01 + rotMatrix.m10) / S;
                z = (rotMatrix.m02 + rotMatrix.m20) / S;
            }
            else if (rotMatrix.m11 > rotMatrix.m22)
            {
                // m11 is the largest diagonal entry, so y comes from the square root.
                float S = Mathf.Sqrt(1f + rotMatrix.m11 - rotMatrix.m00 - rotMatrix.m22) * 2;
                w = (rotMatrix.m02 - rotMatrix.m20) / S;
                x = (rotMatrix.m01 + rotMatrix.m10) / S;
                y = 0.25f * S;
                z = (rotMatrix.m12 + rotMatrix.m21) / S;
            }
            else
            {
                // Remaining case, m22 largest: z comes from the square root.
                float S = Mathf.Sqrt(1f + rotMatrix.m22 - rotMatrix.m00 - rotMatrix.m11) * 2;
                w = (rotMatrix.m10 - rotMatrix.m01) / S;
                x = (rotMatrix.m02 + rotMatrix.m20) / S;
                y = (rotMatrix.m12 + rotMatrix.m21) / S;
                z = 0.25f * S;
            }

            // With cutValues, each component is rounded to 5 decimals through RoundFloat, and the
            // rounded quaternion is not renormalized.
            if (!cutValues)
            {
                return new Quaternion(x, y, z, w);
            }

            return new Quaternion(
                RoundFloat(x, 5),
                RoundFloat(y, 5),
                RoundFloat(z, 5),
                RoundFloat(w, 5)
            );
        }

        /// <summary>
        /// Passes Mathf.Rad2Deg as the scale factor, so the returned rotation vector has its length
        /// in degrees.
        /// </summary>
        public static Vector3 Matrix4x4ToAxisDeg(Matrix4x4 rotMatrix)
        {
            return Matrix4x4ToAxisRads(rotMatrix, Mathf.Rad2Deg);
        }

        /// <summary>
        /// Returns a rotation vector whose direction is the axis and whose length is the angle
        /// times c, with each component rounded to 5 decimals. theta comes from the trace, because
        /// trace = 1 + 2cos(theta). The general case uses the same sign layout that
        /// AxisRadsToMatrix4x4 writes. A vector in radians shorter than π therefore survives a
        /// round trip through both methods, up to rounding.
        /// </summary>
        public static Vector3 Matrix4x4ToAxisRads(Matrix4x4 rotMatrix, float c = 1f)
        {
            var rotAxis = Vector3.zero;
            var u = Vector3.zero;
            // Math.Acos needs an argument in [-1, 1]. A trace pushed outside that range gives NaN,
            // which RoundFloat later turns into 0 in every component.
            var theta = Math.Abs(Math.Acos(0.5 * (rotMatrix[0, 0] + rotMatrix[1, 1] + rotMatrix[2, 2] - 1f)));

            // Near 180° the difference terms vanish, so the axis is read from the column with the
            // largest diagonal entry, with 1 added on the diagonal. For a half turn that column
            // equals 2·u_i·u, which normalizes to ±u.
            if (Math.Abs(theta - Math.PI) < PublicConstants.TinyZero)
            {
                switch (IndexOfMaxD(rotMatrix[0, 0], rotMatrix[1, 1], rotMatrix[2, 2]))
                {
                    case 1:
                        u = new Vector3(rotMatrix[0, 0] + 1f, rotMatrix[1, 0], rotMatrix[2, 0]);
                        break;
                    case 2:
                        u = new Vector3(rotMatrix[0, 1], rotMatrix[1, 1] + 1f, rotMatrix[2, 1]);
                        break;
                    case 3:
                        u = new Vector3(rotMatrix[0, 2], rotMatrix[1, 2], rotMatrix[2, 2] + 1f);
                        break;
                }

                u.Normalize();
            }
            else if (theta != 0)
            {
                // Differences of opposite off-diagonal entries equal 2·sin(theta)·u for this
                // layout, and normalizing removes that factor.
                u = new Vector3(rotMatrix[1, 2] - rotMatrix[2, 1], rotMatrix[2, 0] - rotMatrix[0, 2],
                    rotMatrix[0, 1] - rotMatrix[1, 0]);

                u.Normalize();
            }

            // When theta is 0 neither branch runs and u stays zero, so the identity matrix yields
            // (0, 0, 0).
            rotAxis.x = RoundFloat((float) (c * u.x * theta), 5);
            rotAxis.y = RoundFloat((float) (c * u.y * theta), 5);
            rotAxis.z = RoundFloat((float) (c * u.z * theta), 5);

            return rotAxis;
        }

        /// <summary>
        /// Returns the 1-based position (1, 2 or 3) of the largest argument, with ties going to the
        /// later one. Example: (5, 5, 1) returns 2 and (5, 1, 5) returns 3.
        /// </summary>
        public static int IndexOfMaxD(double a1, double a2, double a3)
        {
            if (a1 > a2)
            {
                return a1 > a3 ? 1 : 3;
            }

            return a2 > a3 ? 2 : 3;
        }

        /// <summary>
        /// Euclidean length computed in double after dividing by the largest absolute component.
        /// This keeps the squared terms near 1 and avoids overflow or underflow. Example: (3, 4, 0)
        /// gives a = 4 and 4 · sqrt(0.5625 + 1) = 5. A zero vector returns 0 without dividing.
        /// </summary>
        public static double VecLenZ(Vector3 p)
        {
            double r = 0;
            double a = Math.Abs(p.x);
            if (a < Math.Abs(p.y)) a = Math.Abs(p.y);
            if (a < Math.Abs(p.z)) a = Math.Abs(p.z);

            if (a != 0)
                r = a * Math.Sqrt(Math.Pow(p.x / a, 2) + Math.Pow(p.y / a, 2) + Math.Pow(p.z / a, 2));

            return r;
        }

        /// <summary>
        /// получить матрицу из вектора углов (градусы)
        /// </summary>
        public static Matrix4x4 AxisDegToMatrix4x4(float x, float y, float z)
        {
            // Convenience overload that packs three degree values into a vector.
            return AxisDegToMatrix4x4(new Vector3(x, y, z));
        }

        /// <summary>
        /// получить матрицу из вектора углов (градусы)
        /// </summary>
        public static Matrix4x4 AxisDegToMatrix4x4(Vector3 degrees)
        {
            // Converts each component from degrees to radians in double and narrows it to float.
            // The vector is treated as a rotation vector, not as three separate axis angles.
            return AxisRadsToMatrix4x4((float) (Math.PI / 180.0 * degrees.x),
                (float) (Math.PI / 180.0 * degrees.y),
                (float) (Math.PI / 180.0 * degrees.z));
        }

        /// <summary>
        /// получить матрицу из вектора углов (радианы)
        /// </summary>
        public static Matrix4x4 AxisRadsToMatrix4x4(float x, float y, float z)
        {
            return AxisRadsToMatrix4x4(new Vector3(x, y, z));
        }

        /// <summary>
        /// получить матрицу из вектора углов (радианы)
        /// </summary>
        public static Matrix4x4 AxisRadsToMatrix4x4(Vector3 rads)
        {
            // Interprets rads as a rotation vector, whose length is the angle and whose direction
            // is the axis. A vector of length 0 leaves the identity matrix.
            Matrix4x4 matrix = Matrix4x4.identity;

            double len = VecLenZ(rads);

            if (len != 0)
            {
                // Unit axis. The length is at least the largest component's magnitude, so the
                // divisor here is positive.
                Vector3 u = (float) (1 / len) * rads;
                double sinus = Math.Sin(len);
                double cosinus = Math.Cos(len);

                // Axis-angle terms with +sin·u on m01, m12 and m20 and −sin·u on m10, m21 and m02.
                // Example: degrees (0, 0, 90) give u = (0, 0, 1), sin 1 and cos 0, so m01 = 1 and
                // m10 = -1, which sends the x axis to (0, -1, 0). Matrix4x4ToAxisRads reads the
                // same layout.
                matrix.m00 = (float) ((1 - cosinus) * u.x * u.x + cosinus);
                matrix.m01 = (float) ((1 - cosinus) * u.x * u.y + sinus * u.z);
                matrix.m02 = (float) ((1 - cosinus) * u.x * u.z - sinus * u.y);

                matrix.m10 = (float) ((1 - cosinus) * u.x * u.y - sinus * u.z);
                matrix.m11 = (float) ((1 - cosinus) * u.y * u.y + cosinus);
                matrix.m12 = (float) ((1 - cosinus) * u.y * u.z + sinus * u.x);

                matrix.m20 = (float) ((1 - cosinus) * u.x * u.z + sinus * u.y);
                matrix.m21 = (float) ((1 - cosinus) * u.y * u.z - sinus * u.x);
                matrix.m22 = (float) ((1 - cosinus) * u.z * u.z + cosinus);
            }

            return matrix;
        }

        /// <summary>
        /// AngleAxis — угол поворота объекта по заданным осям. Задается матрицей вокруг оси x
        /// </summary>
        /// <param name="angle">угол поворота</param>
        /// <returns></returns>
        public static Matrix4x4 GetRotationMatrixAroundAxisX(float angle)
        {
            // Angle in degrees, with the standard rotation about x in the y-z block, so 90° sends
            // the y axis (0, 1, 0) to (0, 0, 1).
            Matrix4x4 matrix = Matrix4x4.identity;
            float sin = Mathf.Sin(Mathf.Deg2Rad * angle);
            float cos = Mathf.Cos(Mathf.Deg2Rad * angle);
            matrix.m11 = cos;
            matrix.m12 = -sin;
            matrix.m21 = sin;
            matrix.m22 = cos;

            return matrix;
        }

        /// <summary>
        /// AngleAxis — угол поворота объекта по заданным осям. Задается матрицей вокруг оси y
        /// </summary>
        /// <param name="angle">угол поворота</param>
        /// <returns></returns>
        public static Matrix4x4 GetRotationMatrixAroundAxisY(float angle)
        {
            // Rotation about y in degrees; 90° sends the z axis to (1, 0, 0) through m02 = sin.
            Matrix4x4 matrix = Matrix4x4.identity;
            float sin = Mathf.Sin(Mathf.Deg2Rad * angle);
            float cos = Mathf.Cos(Mathf.Deg2Rad * angle);

            matrix.m00 = cos;
            matrix.m02 = sin;
            matrix.m20 = -sin;
            matrix.m22 = cos;

            return matrix;
        }

        /// <summary>
        /// AngleAxis — угол поворота объекта по заданным осям. Задается матрицей вокруг оси z
        /// </summary>
        /// <param name="angle">угол поворота</param>
        /// <returns></returns>
        public static Matrix4x4 GetRotationMatrixAroundAxisZ(float angle)
        {
            // Rotation about z in degrees; 90° sends the x axis to (0, 1, 0) through m10 = sin.
            Matrix4x4 matrix = Matrix4x4.identity;
            float sin = Mathf.Sin(Mathf.Deg2Rad * angle);
            float cos = Mathf.Cos(Mathf.Deg2Rad * angle);
            matrix.m00 = cos;
            matrix.m01 = -sin;
            matrix.m10 = sin;
            matrix.m11 = cos;

            return matrix;
        }

        /// <summary>
        /// Product Rz(z) · Ry(y) · Rz(x). Applied to a vector, the euler.x turn about z acts first,
        /// then euler.y about y, then euler.z about z. RotationMatrixToEulerZYZ returns angles in
        /// this same layout.
        /// </summary>
        public static Matrix4x4 EulerZYZToRotationMatrix(Vector3 euler)
        {
            return GetRotationMatrixAroundAxisZ(euler.z) * GetRotationMatrixAroundAxisY(euler.y) *
                   GetRotationMatrixAroundAxisZ(euler.x);
        }

        /// <summary>
        /// Same pattern with the middle rotation about x: Rz(euler.x) acts first, then Rx(euler.y),
        /// then Rz(euler.z).
        /// </summary>
        public static Matrix4x4 EulerZXZToRotationMatrix(Vector3 euler)
        {
            return GetRotationMatrixAroundAxisZ(euler.z) * GetRotationMatrixAroundAxisX(euler.y) *
                   GetRotationMatrixAroundAxisZ(euler.x);
        }

        /// <summary>
        /// отдельный случай - матрица фиксированных углов
        /// </summary>
        /// <param name="euler"></param>
        /// <returns></returns>
        public static Matrix4x4 FixedZXZToRotationMatrix(Vector3 euler)
        {
            // Fixed-angle form with the outer factors swapped relative to
            // EulerZXZToRotationMatrix, so Rz(euler.z) acts first. FixedZXZ of (a, b, c) equals
            // EulerZXZ of (c, b, a).
            return GetRotationMatrixAroundAxisZ(euler.x) * GetRotationMatrixAroundAxisX(euler.y) *
                   GetRotationMatrixAroundAxisZ(euler.z);
        }

        /// <summary>
        /// True only when a is below b by more than tol; a difference within tol counts as not
        /// less.
        /// </summary>
        public static bool IsLtD(float a, float b, double tol)
        {
            return (b - a) > tol;
        }

        /// <summary>
        /// True only when a exceeds b by more than tol.
        /// </summary>
        public static bool IsGtD(float a, float b, double tol)
        {
            return (a - b) > tol;
        }

        /// <summary>
        /// найти эйлера из матрицы ЭЙЛЕРОВА ZYZ
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToEulerZYZ(Matrix4x4 m)
        {
            // Returns ZYZ angles in degrees in the layout of EulerZYZToRotationMatrix. The
            // transpose of a rotation is its inverse, whose angles are the originals negated in
            // reverse factor order. Extracting from the transpose and multiplying by -Rad2Deg at
            // the end puts the original signs back in their slots.
            Vector3 euler = Vector3.zero;
            // транспонируем
            Matrix4x4 tM = Matrix4x4.Transpose(m);

            // tM[2, 2] is the cosine of the middle angle. Values within PublicConstants.TinyZero
            // of 1 or -1 take the gimbal-lock branches.
            if (IsLtD(tM[2, 2], 1f, PublicConstants.TinyZero))
            {
                if (IsGtD(tM[2, 2], -1f, PublicConstants.TinyZero))
                {
                    // acos is non-negative, so after the final negation y lies in [-180, 0]. The
                    // outer angles come from atan2 pairs of entries that share the sin(y) factor.
                    euler.y = Mathf.Acos(tM[2, 2]);
                    euler.x = Mathf.Atan2(tM[1, 2], tM[0, 2]);
                    euler.z = Mathf.Atan2(tM[2, 1], -tM[2, 0]);
                }
                else
                {
                    // At a middle angle of 180° only a combination of the outer angles is
                    // determined, so z is pinned to 0 and the whole turn goes into x.
                    euler.y = Mathf.PI;
                    euler.x = -Mathf.Atan2(tM[1, 0], tM[1, 1]);
                    euler.z = 0f;
                }
            }
            else
            {
                // not a unique solution: euler.z + euler.x = atan2(-tM[0][1], tM[0][0])
                euler.y = 0f;
                // At a middle angle of 0 the two z rotations merge, so z is pinned to 0 and their
                // sum is reported in x.
                euler.x = Mathf.Atan2(tM[1, 0], tM[1, 1]);
                euler.z = 0f;
            }

            // Converts to degrees and negates every component, undoing the sign change that comes
            // from reading the transpose.
            euler.x *= -Mathf.Rad2Deg;
            euler.y *= -Mathf.Rad2Deg;
            euler.z *= -Mathf.Rad2Deg;

            return euler;
        }

        /// <summary>
        /// найти эйлера из матрицы ЭЙЛЕРОВА ZXY
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToEulerZXY(Matrix4x4 m)
        {
            // ZXY extractor using the same transpose-and-negate scheme. The lock test uses tM[2,
            // 1], the sine of the x angle.
            Vector3 euler = Vector3.zero;
            // транспонируем
            Matrix4x4 tM = Matrix4x4.Transpose(m);

            //alpha=x
            //beteа=y
            //gama=z

            if (IsLtD(tM[2, 1], 1f, PublicConstants.TinyZero))
            {
                if (IsGtD(tM[2, 1], -1f, PublicConstants.TinyZero))
                {
                    // asin keeps x in [-90, 90], and negation keeps it in that range. y and z come
                    // from atan2 pairs.
                    euler.x = Mathf.Asin(tM[2, 1]);
                    euler.y = Mathf.Atan2(-tM[0, 1], tM[1, 1]);
                    euler.z = Mathf.Atan2(-tM[2, 0], tM[2, 2]);
                }
                else
                {
                    // Lock with tM[2, 1] near -1: x is fixed at -90° before negation and z is
                    // pinned to 0, leaving y to carry the combined turn.
                    euler.x = -Mathf.PI / 2;
                    euler.y = -Mathf.Atan2(tM[0, 2], tM[0, 0]);
                    euler.z = 0f;
                }
            }
            else
            {
                // Lock with tM[2, 1] near +1, handled the same way with x at +90° before negation.
                euler.x = Mathf.PI / 2;
                euler.y = Mathf.Atan2(tM[0, 2], tM[0, 0]);
                euler.z = 0f;
            }

            // Degree conversion and sign restoration, as in RotationMatrixToEulerZYZ.
            euler.x *= -Mathf.Rad2Deg;
            euler.y *= -Mathf.Rad2Deg;
            euler.z *= -Mathf.Rad2Deg;

            return euler;
        }

        /// <summary>
        /// найти эйлера из матрицы ЭЙЛЕРОВА ZXZ
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToEulerZXZ(Matrix4x4 m)
        {
            // ZXZ extractor. As in ZYZ, the middle angle comes from acos of tM[2, 2] and ends up
            // in [-180, 0] after negation.
            Vector3 euler = Vector3.zero;
            // транспонируем
            Matrix4x4 tM = Matrix4x4.Transpose(m);

            //alpha=x
            //beteа=y
            //gama=z

            if (IsLtD(tM[2, 2], 1f, PublicConstants.TinyZero))
            {
                if (IsGtD(tM[2, 2], -1f, PublicConstants.TinyZero))
                {
                    // The outer angles use the x-axis forms of the atan2 pairs: tM[0, 2] with
                    // -tM[1, 2], and tM[2, 0] with tM[2, 1].
                    euler.y = Mathf.Acos(tM[2, 2]);
                    euler.x = Mathf.Atan2(tM[0, 2], -tM[1, 2]);
                    euler.z = Mathf.Atan2(tM[2, 0], tM[2, 1]);
                }
                else
                {
                    // Middle angle 180°: z is pinned to 0 and x carries the combined turn.
                    euler.y = Mathf.PI;
                    euler.x = -Mathf.Atan2(-tM[0, 1], tM[0, 0]);
                    euler.z = 0f;
                }
            }
            else
            {
                // Middle angle 0 (tM[2, 2] near 1): z is pinned to 0 and the summed turn is
                // reported in x.
                euler.y = 0f;
                euler.x = Mathf.Atan2(-tM[0, 1], tM[0, 0]);
                euler.z = 0f;
            }

            euler.x *= -Mathf.Rad2Deg;
            euler.y *= -Mathf.Rad2Deg;
            euler.z *= -Mathf.Rad2Deg;

            return euler;
        }

        /// <summary>
        /// найти эйлера из матрицы ЭЙЛЕРОВА YXZ
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToEulerYXZ(Matrix4x4 m)
        {
            // YXZ extractor. The lock test uses tM[1, 2], whose negation is the sine of the x
            // angle.
            Vector3 euler = Vector3.zero;
            // транспонируем
            Matrix4x4 tM = Matrix4x4.Transpose(m);

            //alpha=x
            //beteа=y
            //gama=z

            if (IsLtD(tM[1, 2], 1f, PublicConstants.TinyZero))
            {
                if (IsGtD(tM[1, 2], -1f, PublicConstants.TinyZero))
                {
                    // x = asin(-tM[1, 2]) stays within [-90, 90]; y and z come from atan2 pairs.
                    euler.x = Mathf.Asin(-tM[1, 2]);
                    euler.y = Mathf.Atan2(tM[0, 2], tM[2, 2]);
                    euler.z = Mathf.Atan2(tM[1, 0], tM[1, 1]);
                }
                else
                {
                    // tM[1, 2] near -1 means sin x is near +1, so x is fixed at 90° before
                    // negation and z is pinned to 0.
                    euler.x = Mathf.PI / 2;
                    euler.y = -Mathf.Atan2(-tM[0, 1], tM[0, 0]);
                    euler.z = 0f;
                }
            }
            else
            {
                // tM[1, 2] near +1: x is fixed at -90° before negation and z is pinned to 0.
                euler.x = -Mathf.PI / 2;
                euler.y = Mathf.Atan2(-tM[0, 1], tM[0, 0]);
                euler.z = 0f;
            }

            euler.x *= -Mathf.Rad2Deg;
            euler.y *= -Mathf.Rad2Deg;
            euler.z *= -Mathf.Rad2Deg;

            return euler;
        }

        /// <summary>
        /// найти эйлера из матрицы ЭЙЛЕРОВА XYZ
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToEulerXYZ(Matrix4x4 m)
        {
            // XYZ extractor. The lock test uses tM[0, 2], the sine of the y angle.
            Vector3 euler = Vector3.zero;
            // транспонируем
            Matrix4x4 tM = Matrix4x4.Transpose(m);

            if (IsLtD(tM[0, 2], 1f, PublicConstants.TinyZero))
            {
                if (IsGtD(tM[0, 2], -1f, PublicConstants.TinyZero))
                {
                    // y = asin(tM[0, 2]) lies in [-90, 90]; x and z come from atan2 pairs.
                    euler.y = Mathf.Asin(tM[0, 2]);
                    euler.x = Mathf.Atan2(-tM[1, 2], tM[2, 2]);
                    euler.z = Mathf.Atan2(-tM[0, 1], tM[0, 0]);
                }
                else
                {
                    // In both lock cases z is pinned to 0 and x absorbs the combined turn, with y
                    // at ∓90° before negation.
                    euler.y = -Mathf.PI / 2;
                    euler.x = -Mathf.Atan2(tM[1, 0], tM[1, 1]);
                    euler.z = 0f;
                }
            }
            else
            {
                euler.y = Mathf.PI / 2;
                euler.x = Mathf.Atan2(tM[1, 0], tM[1, 1]);
                euler.z = 0f;
            }

            euler.x *= -Mathf.Rad2Deg;
            euler.y *= -Mathf.Rad2Deg;
            euler.z *= -Mathf.Rad2Deg;

            return euler;
        }


        /// <summary>
        /// найти эйлера из матрицы ЭЙЛЕРОВА ZYX
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToEulerZYX(Matrix4x4 m)
        {
            // ZYX extractor. The lock test uses tM[2, 0], whose negation is the sine of the y
            // angle.
            Vector3 euler = Vector3.zero;
            // транспонируем
            Matrix4x4 tM = Matrix4x4.Transpose(m);

            if (IsLtD(tM[2, 0], 1f, PublicConstants.TinyZero))
            {
                if (IsGtD(tM[2, 0], -1f, PublicConstants.TinyZero))
                {
                    // y = asin(-tM[2, 0]) stays within [-90, 90]; z and x come from atan2 pairs.
                    euler.y = Mathf.Asin(-tM[2, 0]);
                    euler.z = Mathf.Atan2(tM[1, 0], tM[0, 0]);
                    euler.x = Mathf.Atan2(tM[2, 1], tM[2, 2]);
                }
                else
                {
                    // Unlike the other extractors, the lock cases here pin x to 0 and let z carry
                    // the combined turn.
                    euler.y = Mathf.PI / 2;
                    euler.z = -Mathf.Atan2(-tM[1, 2], tM[1, 1]);
                    euler.x = 0f;
                }
            }
            else
            {
                euler.y = -Mathf.PI / 2;
                euler.z = Mathf.Atan2(-tM[1, 2], tM[1, 1]);
                euler.x = 0f;
            }

            euler.x *= -Mathf.Rad2Deg;
            euler.y *= -Mathf.Rad2Deg;
            euler.z *= -Mathf.Rad2Deg;

            return euler;
        }

        /// <summary>
        /// найти фиксированные углы из матрицы
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToFixedZXZ(Matrix4x4 m)
        {
            // Fixed ZXZ angles are the Euler ZXZ angles with the first and third swapped, matching
            // FixedZXZToRotationMatrix.
            Vector3 euler = RotationMatrixToEulerZXZ(m);
            return new Vector3(euler.z, euler.y, euler.x);
        }

        /// <summary>
        /// найти фиксированные углы из матрицы
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToFixedZXY(Matrix4x4 m)
        {
            // Fixed angles about Z, X, Y equal Euler angles in the reversed sequence YXZ, so the
            // per-axis components are returned unchanged.
            Vector3 euler = RotationMatrixToEulerYXZ(m);
            return new Vector3(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// найти фиксированные углы из матрицы
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToFixedZYX(Matrix4x4 m)
        {
            // Fixed ZYX reuses the Euler extractor for the reversed sequence XYZ.
            Vector3 euler = RotationMatrixToEulerXYZ(m);
            return new Vector3(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// найти фиксированные углы из матрицы
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToFixedXYZ(Matrix4x4 m)
        {
            // Fixed XYZ reuses the Euler extractor for the reversed sequence ZYX.
            Vector3 euler = RotationMatrixToEulerZYX(m);
            return new Vector3(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// найти фиксированные углы из матрицы
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public static Vector3 RotationMatrixToFixedYXZ(Matrix4x4 m)
        {
            // Fixed YXZ reuses the Euler extractor for the reversed sequence ZXY.
            Vector3 euler = RotationMatrixToEulerZXY(m);
            return new Vector3(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// перевести из градусов в радианы
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public static float ConvertDegToRad(float degrees)
        {
            // Single-precision conversion; DegreesToRadians gives the same value in double.
            return Mathf.Deg2Rad * degrees;
        }

        /// <summary>
        /// Unity's Matrix4x4 constructor takes columns, so the position lands in the fourth column
        /// (m03, m13, m23), where ExtractTranslationFromMatrix reads it.
        /// </summary>
        public static Matrix4x4 GetTranslationMatrix(Vector3 position)
        {
            Matrix4x4 translationMatrix = new Matrix4x4(new Vector4(1f, 0f, 0f, 0f), new Vector4(0f, 1f, 0f, 0f),
                new Vector4(0f, 0f, 1f, 0f), new Vector4(position.x, position.y, position.z, 1f));

            return translationMatrix;
        }

        /// <summary>
        /// Takes per-axis angles in degrees; the parameter is reused to hold the radians before the
        /// matrices are built.
        /// </summary>
        public static Matrix4x4 GetRotationMatrix(Vector3 anglesDeg)
        {
            anglesDeg = new Vector3(ConvertDegToRad(anglesDeg[0]), ConvertDegToRad(anglesDeg[1]),
                ConvertDegToRad(anglesDeg[2]));
            // Each matrix is given by columns. This X block therefore has (cos, sin) in column 1
            // and (-sin, cos) in column 2, the standard rotation about x. Y and Z follow the same
            // column layout.
            Matrix4x4 XAxesTransform = new Matrix4x4(new Vector4(1f, 0f, 0f, 0f),
                new Vector4(0f, Mathf.Cos(anglesDeg[0]), Mathf.Sin(anglesDeg[0]), 0f),
                new Vector4(0f, -Mathf.Sin(anglesDeg[0]), Mathf.Cos(anglesDeg[0]), 0f),
                new Vector4(0f, 0f, 0f, 1f));
            Matrix4x4 YAxesTransform = new Matrix4x4(new Vector4(Mathf.Cos(anglesDeg[1]), 0f, -Mathf.Sin(anglesDeg[1]), 0f),
                new Vector4(0f, 1f, 0f, 0f),
                new Vector4(Mathf.Sin(anglesDeg[1]), 0f, Mathf.Cos(anglesDeg[1]), 0f),
                new Vector4(0f, 0f, 0f, 1f));
            Matrix4x4 ZAxesTransform = new Matrix4x4(
                new Vector4(Mathf.Cos(anglesDeg[2]), Mathf.Sin(anglesDeg[2]), 0f, 0f),
                new Vector4(-Mathf.Sin(anglesDeg[2]), Mathf.Cos(anglesDeg[2]), 0f, 0f),
                new Vector4(0f, 0f, 1f, 0f),
                new Vector4(0f, 0f, 0f, 1f));
            // X · Y · Z: applied to a vector, the z rotation acts first, then y, then x.
            Matrix4x4 RotationMatrix = XAxesTransform * YAxesTransform * ZAxesTransform;

            return RotationMatrix;
        }

        /// <summary>
        /// Diagonal scale matrix, given by columns like the others.
        /// </summary>
        public static Matrix4x4 GetScaleMatrix(Vector3 scale)
        {
            Matrix4x4 scaleMatrix = new Matrix4x4(new Vector4(scale.x, 0f, 0f, 0f), new Vector4(0f, scale.y, 0f, 0f),
                new Vector4(0f, 0f, scale.z, 0f), new Vector4(0f, 0f, 0f, 1f));

            return scaleMatrix;
        }

        public static Matrix4x4 Get_TRS_Matrix(Vector3 position, Vector3 rotationAngles, Vector3 scale)
        {
            // T · R · S scales a point first, then rotates it, then translates it. Example:
            // position (1, 0, 0), zero rotation and scale (2, 2, 2) send (1, 1, 1) to (3, 2, 2).
            return GetTranslationMatrix(position) * GetRotationMatrix(rotationAngles) * GetScaleMatrix(scale);
        }

        public static Matrix4x4 TransformAroundPivot(Matrix4x4 target, Matrix4x4 pivot, Matrix4x4 transform)
        {
            // Applied to a point, target acts first. The inverse pivot then brings the result into
            // pivot space, transform acts there, and pivot maps it back. pivot must be invertible.
            return pivot * transform * pivot.inverse * target;
        }

        public static Vector3 AbsV3(Vector3 v3)
        {
            return new Vector3(Mathf.Abs(v3.x), Mathf.Abs(v3.y), Mathf.Abs(v3.z));
        }

        public static Vector3 GetPointPositionInScreen(Matrix4x4 worldToClip, Rect cameraPixelRect,
            Vector3 worldPointPos)
        {
            // MultiplyPoint divides by w, so the result is in normalized device coordinates, from
            // -1 to 1 for visible points. (1 + ndc) · size / 2 maps -1 to the rect's left or
            // bottom edge and +1 to the opposite edge. Example: ndc x = 0 with rect x 0 and width
            // 800 gives 400. Depth is dropped and z is returned as 0.
            Vector3 pointScreenOffset = worldToClip.MultiplyPoint(worldPointPos);
            // оффсет точки относительно экрана
            return new Vector3(cameraPixelRect.x + (1 + pointScreenOffset.x) * cameraPixelRect.width * 0.5f,
                cameraPixelRect.y + (1 + pointScreenOffset.y) * cameraPixelRect.height * 0.5f, 0);
        }

        public static Vector3 GetPointPositionInWorld(Matrix4x4 worldCS, Vector3 localPointPos)
        {
            // Applies the full matrix, including translation and the w divide, to the local point.
            return worldCS.MultiplyPoint(localPointPos);
        }

        public static bool IsCBetweenAB(Vector3 A, Vector3 B, Vector3 C)
        {
            // True when C lies strictly between the two planes through A and B that are
            // perpendicular to AB; C need not be on the line. The first test puts C on A's side of
            // the plane at B, the second puts it on B's side of the plane at A. If C equals A or
            // B, or A equals B, a zero vector normalizes to zero, the dot product is 0 and the
            // result is false.
            return Vector3.Dot((B - A).normalized, (C - B).normalized) < 0f
                   && Vector3.Dot((A - B).normalized, (C - A).normalized) < 0f;
        }

        public static Vector3[] GetDirections()
        {
            // Six unit directions in the order +x, -x, +y, -y, -z, +z (Vector3.back is -z).
            // Tie-breaking in GetNearestCameraDirection follows this order.
            return new[] {Vector3.right, -Vector3.right, Vector3.up, -Vector3.up, Vector3.back, -Vector3.back};
        }
        
        /// <summary>
        /// метод получения сравнения векторов, с определенной точностью
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool V3Equal(this Vector3 a, Vector3 b)
        {
            // The squared distance must be below 0.0001, which means the points are closer than
            // 0.01.
            return (Vector3.SqrMagnitude(a - b) < 0.0001);
        }

        /// <summary>
        /// метод получения сравнения векторов с определенной точностью
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool V3Equal(this Vector3 a, Vector3 b, float tolerance)
        {
            // Per-component test with a strict <: each axis must differ by less than tolerance.
            // This checks a box around a, not a distance as the overload above does.
            if (Math.Abs(a.x - b.x) < tolerance && Math.Abs(a.y - b.y) < tolerance && Math.Abs(a.z - b.z) < tolerance)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Функция определения ближайшего к какой либо оси объекта, представлена как возможность дальнейших операций с ним
        /// Задача: необходимо определить каким образом, объект направлен относительно камеры, с целью дальнейших операций с объектом
        /// а именно с целью определения осей, относительно данного объекта
        /// </summary>
        public static bool GetNearestCameraDirection(Vector3 cameraForward, Vector3 cameraUp,
            out Vector3 nearestForwardDir, out Vector3 nearestUpDir)
        {
            // будем хранить обрезанные углы, с целью дальнейшего их сравнения для оси Z
            float upAngle = float.MaxValue;
            // Running minima start at float.MaxValue. Vector3.Angle returns at most 180, so for
            // finite inputs the first direction already sets both outputs and both flags.
            float forwardAngle = float.MaxValue;
            nearestForwardDir = Vector3.zero;
            nearestUpDir = Vector3.zero;

            bool forwardFinded = false;
            bool upFinded = false;

            // Example: cameraForward (0.6, 0, 0.8) is 53.1° from +x and 36.9° from +z, so
            // nearestForwardDir becomes (0, 0, 1).
            var directions = GetDirections();

            foreach (var direction in directions)
            {
                // для оси Z
                var resForwardAngle = Vector3.Angle(cameraForward, direction);
                // для оси Y
                var resUpAngle = Vector3.Angle(cameraUp, direction);

                // A forward equal to one of the axis directions, under Vector3 equality, ends the
                // search with false at once. The outputs keep whatever earlier iterations wrote.
                if (direction == cameraForward)
                {
                    return false;
                }
                
                // The strict < keeps the earlier direction on ties, so a forward exactly between
                // +x and +y resolves to +x.
                if (resForwardAngle < forwardAngle)
                {
                    forwardAngle = resForwardAngle;
                    nearestForwardDir = direction;
                    forwardFinded = true;
                }

                if (resUpAngle < upAngle)
                {
                    upAngle = resUpAngle;
                    nearestUpDir = direction;
                    upFinded = true;
                }
            }

            // в данный момент положение деффицитное, попробуем вычислить,
            // по типу углов к одной из осей объекта, с последующим угломерным
            // рассчетом
            if (upFinded && forwardFinded)
            {
                // Because the first iteration sets both flags, finite inputs that reach this point
                // return true; false comes from the early exit.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rounds to 2 decimals and keeps the rounded value only if it is within the configured
        /// CalculationAccuracy of the input; otherwise the input is returned as it was. Example:
        /// 0.4999999 rounds to 0.5 and is returned as 0.5 when the accuracy is at least about 1e-7.
        /// SettingsContext.Instance is read on every call.
        /// </summary>
        public static float CheckIfNeedRoundValue(float val)
        {
            // проверяем, что данное число не нуждается в округлении, чтобы избежать ошибки
            float valNoCom = RoundFloat(val);
            if (Mathf.Abs(valNoCom - val) <= SettingsContext.Instance.Settings.CalculationAccuracy)
            {
                return valNoCom;
            }

            return val;
        }

        /// <summary>
        /// True if any component is NaN or positive or negative infinity.
        /// </summary>
        public static bool IsVectorInfinityOrNan(Vector3 val)
        {
            if (Single.IsInfinity(val.x) || float.IsNaN(val.x))
            {
                return true;
            }
            
            if (Single.IsInfinity(val.y) || float.IsNaN(val.y))
            {
                return true;
            }
            
            if (Single.IsInfinity(val.z) || float.IsNaN(val.z))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rounds each component through RoundFloat; the default here is 3 decimals, not
        /// RoundFloat's 2.
        /// </summary>
        public static Vector3 RoundVector3(this Vector3 v3, int decimals = 3)
        {
            return new Vector3(
                RoundFloat(v3.x, decimals), 
                RoundFloat(v3.y, decimals), 
                RoundFloat(v3.z, decimals)
                );
        }
        
        /// <summary>
        /// Snaps each component to 2 decimals only where CheckIfNeedRoundValue finds it within the
        /// configured accuracy.
        /// </summary>
        public static Vector3 GetRoundedVector3(this Vector3 v3)
        {
            return new Vector3(
                CheckIfNeedRoundValue(v3.x),
                CheckIfNeedRoundValue(v3.y),
                CheckIfNeedRoundValue(v3.z)
            );
        }
        
        /// <summary>
        /// Vector4 counterpart of GetRoundedVector3, declared as a plain static method rather than
        /// an extension.
        /// </summary>
        public static Vector4 GetRoundedVector4(Vector4 v4)
        {
            return new Vector4(
                CheckIfNeedRoundValue(v4.x),
                CheckIfNeedRoundValue(v4.y),
                CheckIfNeedRoundValue(v4.z),
                CheckIfNeedRoundValue(v4.w)
            );
        }

        // vectors
        public static Vector3 AxisX => new Vector3(1f, 0f, 0f);
        public static Vector3 AxisY => new Vector3(0f, 1f, 0f);
        public static Vector3 AxisZ => new Vector3(0f, 0f, 1f);
        
        public static Vector3 InvAxisX => new Vector3(-1f, 0f, 0f);
        public static Vector3 InvAxisY => new Vector3(0f, -1f, 0f);
        public static Vector3 InvAxisZ => new Vector3(0f, 0f, -1f);

        /// <summary>
        /// Each access builds a new vector by passing a unit axis through the angle conversion:
        /// LeftAxisX is (0, 0, 1), LeftAxisY is (-1, 0, 0) and LeftAxisZ is (0, -1, 0).
        /// </summary>
        public static Vector3 LeftAxisX => ConvertAnglesRightCS2LeftCS(AxisX);
        public static Vector3 LeftAxisY => ConvertAnglesRightCS2LeftCS(AxisY);
        public static Vector3 LeftAxisZ => ConvertAnglesRightCS2LeftCS(AxisZ);
        
        /// <summary>
        /// Compares against those three vectors with Vector3 equality; negated axes such as (0, 0,
        /// -1) do not match.
        /// </summary>
        public static bool IsStandartDirectionLCS(Vector3 dir)
        {
            return dir == LeftAxisX || dir == LeftAxisY || dir == LeftAxisZ;
        }
        
        /// <summary>
        /// Same test against the right-handed unit axes AxisX, AxisY and AxisZ.
        /// </summary>
        public static bool IsStandartDirectionRCS(Vector3 dir)
        {
            return dir == AxisX || dir == AxisY || dir == AxisZ;
        }
        
        public static bool IsPointInCut(Vector3 point, Vector3 pA, Vector3 pB)
        {
            // Segment test by distances: a point on AB splits its length exactly, and any other
            // point gives dist1 + dist2 greater than dist. Example: A (0, 0, 0), B (2, 0, 0) and
            // point (1, 0, 0) give 2 == 1 + 1, which is true.
            double dist = Math.Sqrt(
                (pB.x - pA.x) * (pB.x - pA.x) + (pB.y - pA.y) * (pB.y - pA.y) + (pB.z - pA.z) * (pB.z - pA.z));
            double dist1 = Math.Sqrt((point.x - pA.x) * (point.x - pA.x) + (point.y - pA.y) * (point.y - pA.y) +
                                     (point.z - pA.z) * (point.z - pA.z));
            double dist2 = Math.Sqrt((pB.x - point.x) * (pB.x - point.x) + (pB.y - point.y) * (pB.y - point.y) +
                                     (pB.z - point.z) * (pB.z - point.z));

            // The comparison is exact, with no tolerance.
            if (dist == (dist1 + dist2))
                return true;
            return false;
        }
        
        public static Bounds GetMaxBounds(List<GameObject> goList)
        {
            // An empty list yields a zero-size box at the origin.
            if (goList.Count == 0)
            {
                return new Bounds(Vector3.zero, Vector3.zero);
            }
            
            // Starts from the first object's bounds and grows them, measuring each object with its
            // child renderers. An object without renderers contributes a default Bounds, a zero
            // box at the origin, and Encapsulate still includes it.
            var res = GetMaxBounds(goList[0]);
            for (int i = 1; i < goList.Count; ++i)
            {
                res.Encapsulate(GetMaxBounds(goList[i]));
            }

            return res;
        }

        public static Bounds GetMaxBounds(this GameObject g, bool useChildsBounds = true)
        {
            // GetComponentsInChildren returns renderers on the object itself as well as on its
            // descendants.
            var rends = g.GetComponentsInChildren<Renderer>();
            if (rends.Length == 0)
            {
                return new Bounds();
            }
            // When useChildsBounds is false, only this first renderer's bounds are returned.
            var b = rends[0].bounds;

            // Encapsulating rends[0] again has no effect, because it is already contained.
            if (useChildsBounds)
            {
                foreach (Renderer r in rends)
                {
                    b.Encapsulate(r.bounds);
                }

            }
            return b;
        }
        
        public static void SetProportionalScale(this GameObject source, GameObject target,
            float scaleParam = 3f, bool useChildsBounds = true)
        {
            // Unity's bool conversion treats destroyed objects as false, so a null or destroyed
            // source or target returns without changes.
            if (!source || !target)
            {
                return;
            }

            // максимальный размер
            Bounds maxBounds = GetMaxBounds(target);
            // The target is always measured with its children, whatever useChildsBounds is.
            float maxSize = Mathf.Max(maxBounds.size.x, maxBounds.size.y, maxBounds.size.z);

            // дочерние - иначе не ставится правильно масштаб, если есть распухшие объекты
            Bounds bounds = GetMaxBounds(source, useChildsBounds);
            // The factor is the source's largest side divided by scaleParam times the target's
            // largest side. Example: a source of 6 units, a target of 1 and scaleParam 3 give 2. A
            // target without renderers has size 0 here, and the division then gives an infinite or
            // NaN factor.
            float bestSize = Mathf.Max(bounds.size.x, bounds.size.y, bounds.size.z) / (scaleParam * maxSize);

            // The factor multiplies the current local scale, so the ratios between the x, y and z
            // scales are kept.
            target.transform.localScale *= bestSize;
        }
        
        /// <summary>
        /// повернуть вектор вокруг точки
        /// </summary>
        /// <param name="objectPosition">положение объекта для перемещения</param>
        /// <param name="pivotPointPosition">точка вокруг которой крутим</param>
        /// <param name="angle">куда поворачиваем</param>
        public static Vector3 RotateAroundPoint(Vector3 objectPosition, Vector3 pivotPointPosition, Quaternion angle)
        {
            // Rotates the offset from the pivot and adds the pivot back; a point equal to the
            // pivot stays where it is.
            var c1 = objectPosition - pivotPointPosition;
            var res = angle * c1;
            return res + pivotPointPosition;
        }
        
        /// <summary>
        /// Reads back degrees for the qY · qX · qZ composition that EulerToQuaternion builds, where
        /// z acts first, then x, then y. The singularity test is scaled by the squared length, so
        /// it works for unnormalized input. The general-case formulas use the raw components and
        /// assume unit length.
        /// </summary>
        public static Vector3 QuaternionToEuler(this Quaternion q, bool roundValues = false)
        {
            Vector3 euler;
            float singularityTest = 0.49999994f;
            double unit = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            double test = q.x * (double) q.w - q.y * (double) q.z;

            // For a unit quaternion, 2(xw − yz) is the sine of the x angle. Near +1 the y and z
            // angles cannot be separated, so x is set to π/2 (90° written as 90·2π/360) and the
            // whole turn goes to y.
            if (test > (double) singularityTest * unit)
            {
                euler.x = 90f * Mathf.PI * 2f / 360f;
                euler.y = 2f * Mathf.Atan2(q.y, q.x);
                euler.z = 0f;
            }
            else if (test < -(double) singularityTest * unit)
            {
                // Mirror case with x near -90°.
                euler.x = -90f * Mathf.PI * 2f / 360f;
                euler.y = -2f * Mathf.Atan2(q.y, q.x);
                euler.z = 0f;
            }
            else
            {
                // General case: x comes from asin and y and z from atan2, all in radians until the
                // conversion below.
                euler.x = Mathf.Asin(2f * (q.w * q.x - q.y * q.z));
                euler.y = Mathf.Atan2(2f * q.w * q.y + 2f * q.z * q.x, 1f - 2f * (q.x * q.x + q.y * q.y));
                euler.z = Mathf.Atan2(2f * q.w * q.z + 2f * q.x * q.y, 1f - 2f * (q.z * q.z + q.x * q.x));
            }

            // Converts all three components from radians to degrees.
            euler *= 180 / Mathf.PI;

            int modV = 360;

            // C#'s % keeps the sign of the dividend, so the wrap only trims magnitudes of 360 or
            // more and leaves negatives negative. Example: a y of 360 from 2·atan2 becomes 0.
            if (Mathf.Abs(euler.x) >= modV)
            {
                euler.x = euler.x % modV;
            }

            if (Mathf.Abs(euler.y) >= modV)
            {
                euler.y = euler.y % modV;
            }

            if (Mathf.Abs(euler.z) >= modV)
            {
                euler.z = euler.z % modV;
            }

            // Optional rounding to 3 decimals through RoundFloat.
            if (roundValues)
            {
                euler.x = RoundFloat(euler.x, 3);
                euler.y = RoundFloat(euler.y, 3);
                euler.z = RoundFloat(euler.z, 3);
            }

            return euler;
        }

        /// <summary>
        /// Convenience overload without rounding.
        /// </summary>
        public static Quaternion EulerToQuaternion(float x, float y, float z)
        {
            return EulerToQuaternion(new Vector3(x, y, z));
        }

        public static Quaternion EulerToQuaternion(this Vector3 euler, bool roundValues = false)
        {
            // Half angles in radians, with x named roll, y pitch and z yaw.
            float roll = euler.x * Mathf.Deg2Rad * 0.5f;
            float pitch = euler.y * Mathf.Deg2Rad * 0.5f;
            float yaw = euler.z * Mathf.Deg2Rad * 0.5f;

            float rollSin = Mathf.Sin(roll);
            float rollCos = Mathf.Cos(roll);
            float pitchSin = Mathf.Sin(pitch);
            float pitchCos = Mathf.Cos(pitch);
            float yawSin = Mathf.Sin(yaw);
            float yawCos = Mathf.Cos(yaw);

            Quaternion q;
            // These products expand qY · qX · qZ of half-angle axis quaternions, so the rotation
            // about z acts first, then x, then y. Example: (90, 0, 0) gives (0.7071, 0, 0,
            // 0.7071).
            q.x = pitchCos * rollSin * yawCos + pitchSin * rollCos * yawSin;
            q.y = pitchSin * rollCos * yawCos - pitchCos * rollSin * yawSin;
            q.z = pitchCos * rollCos * yawSin - pitchSin * rollSin * yawCos;
            q.w = pitchCos * rollCos * yawCos + pitchSin * rollSin * yawSin;

            // Optional 5-decimal rounding per component; the rounded quaternion is not
            // renormalized.
            if (roundValues)
            {
                var x = RoundFloat(q.x, 5);
                var y = RoundFloat(q.y, 5);
                var z = RoundFloat(q.z, 5);
                var w = RoundFloat(q.w, 5);

                return new Quaternion(x, y, z, w);
            }

            return q;
        }

        /// <summary>
        /// Double-precision counterpart of ConvertDegToRad: the float is widened before it is
        /// multiplied by Math.PI.
        /// </summary>
        public static double DegreesToRadians(float degrees)
        {
            return (degrees * Math.PI) / 180.0;
        }


        #endregion
    }
}
