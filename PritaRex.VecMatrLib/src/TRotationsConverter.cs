/*
 * Converts a pose between a 4x4-style T3DMatrix (three axis vectors plus a translation vector) and
 * a TLocation made of a position and up to four orientation numbers, under any of the
 * TRotationConvention forms. LocationToMatrix scales the angles to radians and picks a builder.
 * Each Euler builder makes three single-axis rotation matrices and multiplies them in
 * CombineRotations. MatrixToLocation goes the other way: it reads matrix entries through a
 * transposed, zero-indexed view and solves for the angles with asin or acos and arctangents, with
 * a separate branch for the degenerate middle-angle case. ConvertLocation chains the two
 * directions, so the matrix is the only common form between conventions.
 */
using System;
using PritaRex.STDefLib;

namespace PritaRex.VecMatrLib
{
	/// <summary>
	/// Every member is static and the class holds no fields, so calls share no state and need no
	/// set-up order.
	/// </summary>
	public class TRotationsConverter
	{
		/// <summary>
		/// Lets each builder hand back its three rotation matrices in multiplication order, so
		/// CombineRotations holds the one shared product-and-translate step.
		/// </summary>
		private delegate void TAssignRotationsProc(out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3);

		/// <summary>
		/// Shared tail of all Euler builders: it gets the three rotations from the delegate,
		/// multiplies them, then replaces the product's translation with vT. Each rotation is made
		/// about T3DPoint.Zero, so only the axis vectors of the product are kept.
		/// </summary>
		private static T3DMatrix CombineRotations(T3DPoint vT, TAssignRotationsProc AssignRotations)
		{
			AssignRotations(out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3);
			// Matrix multiplication does not commute, so the order m1, m2, m3 fixed by each
			// builder is what tells one convention from another. Swapping two of the assignments
			// in a builder changes the resulting orientation for general angles.
			var m = m1 * m2 * m3;
			// A new matrix is built from the product's vX, vY, vZ and the caller's vT, so whatever
			// translation the product carried is dropped. The result then passes through
			// T3DMatrix.Refine before it is returned.
			return T3DMatrix.Refine(new T3DMatrix(vT, m.vX, m.vY, m.vZ));
		}

		/// <summary>
		/// Fixed-axes builders multiply the rotations in the same order as the letters of the name:
		/// here Rx times Ry times Rz. The remaining FixedAxes Tait-Bryan builders follow the same
		/// rule.
		/// </summary>
		private static T3DMatrix FixedAxesXYZtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT)
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				// The second argument of MakeRotMatrix is the axis index: throughout this class 1
				// goes with the X angle, 2 with Y and 3 with Z.
				m1 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
			});
		}

		/// <summary>
		/// For XZY the Y and Z rotations trade places in the product, but the parameters stay in
		/// Rx, Ry, Rz order, so callers pass the same three angles as for XYZ.
		/// </summary>
		private static T3DMatrix FixedAxesXZYtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT)
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesYXZtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesYZXtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT)
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesZXYtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT)
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesZYXtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
			});
		}

		/// <summary>
		/// Proper Euler form: the first and third rotations share an axis. Rx0 is the left factor
		/// of the product and Rx1 the right factor, both about axis 1.
		/// </summary>
		private static T3DMatrix FixedAxesXYXtoMatrix(double Rx0, double Ry, double Rx1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx0, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx1, 1, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesXZXtoMatrix(double Rx0, double Rz, double Rx1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx0, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx1, 1, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesYXYtoMatrix(double Ry0, double Rx, double Ry1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry0, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry1, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesYZYtoMatrix(double Ry0, double Rz, double Ry1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry0, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry1, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesZXZtoMatrix(double Rz0, double Rx, double Rz1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz0, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz1, 3, T3DPoint.Zero);
			});
		}

		private static T3DMatrix FixedAxesZYZtoMatrix(double Rz0, double Ry, double Rz1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz0, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz1, 3, T3DPoint.Zero);
			});
		}

		/// <summary>
		/// Rotating-axes builders multiply in the reverse of the letter order: XYZ gives Rz times
		/// Ry times Rx. So RotatingAxesXYZ builds the same matrix as FixedAxesZYX with the same
		/// three angles, and the MatrixToFixedAxes readers below depend on that pairing.
		/// </summary>
		private static T3DMatrix RotatingAxesXYZtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesXZYtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
			});
		}

		/// <summary>
		/// YXZ reversed gives Z, X, Y, so the product is Rz times Rx times Ry.
		/// </summary>
		private static T3DMatrix RotatingAxesYXZtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesYZXtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesZXYtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesZYXtoMatrix(double Rx, double Ry, double Rz, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
			});
		}

		/// <summary>
		/// For the proper Euler rotating forms, reversing the order swaps which repeated-axis angle
		/// is on the left: Rx1 comes first and Rx0 last. The result equals FixedAxesXYXtoMatrix
		/// with Rx0 and Rx1 exchanged.
		/// </summary>
		private static T3DMatrix RotatingAxesXYXtoMatrix(double Rx0, double Ry, double Rx1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx1, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx0, 1, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesXZXtoMatrix(double Rx0, double Rz, double Rx1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rx1, 1, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rx0, 1, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesYXYtoMatrix(double Ry0, double Rx, double Ry1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry1, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry0, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesYZYtoMatrix(double Ry0, double Rz, double Ry1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Ry1, 2, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rz, 3, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Ry0, 2, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesZXZtoMatrix(double Rz0, double Rx, double Rz1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz1, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Rx, 1, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz0, 3, T3DPoint.Zero);
			});
		}

		private static T3DMatrix RotatingAxesZYZtoMatrix(double Rz0, double Ry, double Rz1, T3DPoint vT) 
		{
			return CombineRotations(vT, (out T3DMatrix m1, out T3DMatrix m2, out T3DMatrix m3) =>
			{
				m1 = T3DMatrix.MakeRotMatrix(Rz1, 3, T3DPoint.Zero);
				m2 = T3DMatrix.MakeRotMatrix(Ry, 2, T3DPoint.Zero);
				m3 = T3DMatrix.MakeRotMatrix(Rz0, 3, T3DPoint.Zero);
			});
		}

		/// <summary>
		/// Read-only view that indexes a T3DMatrix as [row, column] from zero, where column 0 is
		/// vX, 1 is vY, 2 is vZ and 3 is vT, and row 0, 1, 2 is the X, Y or Z component. With it
		/// the readers below can use the usual element names m[i, j] of a matrix whose columns are
		/// the axis vectors.
		/// </summary>
		private struct TTransposedZeroIndex3DMatrix
		{
			public T3DMatrix matrix;

			public TTransposedZeroIndex3DMatrix(T3DMatrix m) => matrix = m;

			/// <summary>
			/// Any pair outside rows 0..2 and columns 0..3, including row 3 and negative indexes,
			/// returns 0.0 rather than throwing.
			/// </summary>
			public double this[int i, int j]
			{
				[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
				get => (i, j) switch // транспонированная 0-ндексируемая проекция матрицы
				{
					(0, 0) => matrix.vX.X,
					(0, 1) => matrix.vY.X,
					(0, 2) => matrix.vZ.X,
					(0, 3) => matrix.vT.X,
					(1, 0) => matrix.vX.Y,
					(1, 1) => matrix.vY.Y,
					(1, 2) => matrix.vZ.Y,
					(1, 3) => matrix.vT.Y,
					(2, 0) => matrix.vX.Z,
					(2, 1) => matrix.vY.Z,
					(2, 2) => matrix.vZ.Z,
					(2, 3) => matrix.vT.Z,
					_ => 0.0,
				};
			}
		}

		/// <summary>
		/// Inverse of RotatingAxesXYZtoMatrix: vZ.X alone holds the sine of Ry, so it is solved
		/// first and the other two angles come from arctangents of entries in the same row and
		/// column. The translation is copied unchanged.
		/// </summary>
		private static void MatrixToRotatingAxesXYZ(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			// Position does not depend on the convention, so it is taken as it stands before any
			// branch runs.
			vT = M.vT;
			// The two comparisons split off the cases where the middle entry sits at +1 or -1.
			// There cos(Ry) is zero, the four entries used for Rx and Rz vanish, and the X and Z
			// rotations cannot be separated.
			if (STDef.IsLtD(m[0, 2], 1))
			{
				if (STDef.IsGtD(m[0, 2], -1))
				{
					// Math.Asin returns a value in [-pi/2, pi/2], so Ry is always given in that
					// range; for m[0, 2] = 0.5 the result is pi/6, which is 30 degrees after
					// MatrixToLocation scales it.
					Ry = Math.Asin(m[0, 2]);
					Rx = STDef.ArcTan2(-m[1, 2], m[2, 2]);
					Rz = STDef.ArcTan2(-m[0, 1], m[0, 0]);
					// Returns early so the general case does not fall into the degenerate
					// assignments below.
					return;
				}
				else
				{
					// At -1 only the combined X and Z turn is known, so Rz is set to 0 and Rx
					// takes the whole turn, read from the second row.
					Ry = -Math.PI / 2;
					Rx = -STDef.ArcTan2(m[1, 0], m[1, 1]);
					Rz = 0.0;
				}
			}
			else
			{
				// Same choice at +1: Rz is 0 and Rx holds the combined angle. The sign of the
				// arctangent differs from the -1 branch because the two rotations add there and
				// subtract here.
				Ry = Math.PI / 2;
				Rx = STDef.ArcTan2(m[1, 0], m[1, 1]);
				Rz = 0.0;
			}
		}

		/// <summary>
		/// XZY puts the sine of Rz at m[0, 1] with a minus sign, so Rz = asin(-m[0, 1]). At the
		/// degenerate ends Ry is fixed to 0 and Rx takes the combined turn.
		/// </summary>
		private static void MatrixToRotatingAxesXZY(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[0, 1], 1))
			{
				if (STDef.IsGtD(m[0, 1], -1))
				{
					Rz = Math.Asin(-m[0, 1]);
					Rx = STDef.ArcTan2(m[2, 1], m[1, 1]);
					Ry = STDef.ArcTan2(m[0, 2], m[0, 0]);
					return;
				}
				else
				{
					Rz = Math.PI / 2;
					Rx = -STDef.ArcTan2(-m[2, 0], m[2, 2]);
					Ry = 0.0;
				}
			}
			else
			{
				Rz = -Math.PI / 2;
				Rx = STDef.ArcTan2(-m[2, 0], m[2, 2]);
				Ry = 0.0;
			}
		}

		/// <summary>
		/// Same scheme as the readers above with Rx in the middle: its sine is at -m[1, 2]; Rz is 0
		/// when the value reaches +1 or -1.
		/// </summary>
		private static void MatrixToRotatingAxesYXZ(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[1, 2], 1))
			{
				if (STDef.IsGtD(m[1, 2], -1))
				{
					Rx = Math.Asin(-m[1, 2]);
					Ry = STDef.ArcTan2(m[0, 2], m[2, 2]);
					Rz = STDef.ArcTan2(m[1, 0], m[1, 1]);
					return;
				}
				else
				{
					Rx = Math.PI / 2;
					Ry = -STDef.ArcTan2(-m[0, 1], m[0, 0]);
					Rz = 0.0;
				}
			}
			else
			{
				Rx = -Math.PI / 2;
				Ry = STDef.ArcTan2(-m[0, 1], m[0, 0]);
				Rz = 0.0;
			}
		}

		/// <summary>
		/// For YZX, Rz is the middle angle with its sine at m[1, 0]; Rx is set to 0 in the
		/// degenerate cases.
		/// </summary>
		private static void MatrixToRotatingAxesYZX(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[1, 0], 1))
			{
				if (STDef.IsGtD(m[1, 0], -1))
				{
					Rz = Math.Asin(m[1, 0]);
					Ry = STDef.ArcTan2(-m[2, 0], m[0, 0]);
					Rx = STDef.ArcTan2(-m[1, 2], m[1, 1]);
					return;
				}
				else
				{
					Rz = -Math.PI / 2;
					Ry = -STDef.ArcTan2(m[2, 1], m[2, 2]);
					Rx = 0.0;
				}
			}
			else
			{
				Rz = Math.PI / 2;
				Ry = STDef.ArcTan2(m[2, 1], m[2, 2]);
				Rx = 0.0;
			}
		}

		/// <summary>
		/// For ZXY, Rx is the middle angle with its sine at m[2, 1]; Ry is set to 0 in the
		/// degenerate cases.
		/// </summary>
		private static void MatrixToRotatingAxesZXY(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[2, 1], 1))
			{
				if (STDef.IsGtD(m[2, 1], -1))
				{
					Rx = Math.Asin(m[2, 1]);
					Rz = STDef.ArcTan2(-m[0, 1], m[1, 1]);
					Ry = STDef.ArcTan2(-m[2, 0], m[2, 2]);
					return;
				}
				else
				{
					Rx = -Math.PI / 2;
					Rz = -STDef.ArcTan2(m[0, 2], m[0, 0]);
					Ry = 0.0;
				}
			}
			else
			{
				Rx = Math.PI / 2;
				Rz = STDef.ArcTan2(m[0, 2], m[0, 0]);
				Ry = 0.0;
			}
		}

		/// <summary>
		/// For ZYX, Ry is the middle angle with its sine at -m[2, 0]; Rx is set to 0 in the
		/// degenerate cases.
		/// </summary>
		private static void MatrixToRotatingAxesZYX(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[2, 0], 1))
			{
				if (STDef.IsGtD(m[2, 0], -1))
				{
					Ry = Math.Asin(-m[2, 0]);
					Rz = STDef.ArcTan2(m[1, 0], m[0, 0]);
					Rx = STDef.ArcTan2(m[2, 1], m[2, 2]);
					return;
				}
				else
				{
					Ry = Math.PI / 2;
					Rz = -STDef.ArcTan2(-m[1, 2], m[1, 1]);
					Rx = 0.0;
				}
			}
			else
			{
				Ry = -Math.PI / 2;
				Rz = STDef.ArcTan2(-m[1, 2], m[1, 1]);
				Rx = 0.0;
			}
		}

		/// <summary>
		/// Proper Euler inverse: the diagonal entry on the repeated axis equals the cosine of the
		/// middle angle, so acos is used instead of asin. At +1 or -1 the two X rotations merge,
		/// Rx1 is set to 0 and Rx0 takes the combined turn.
		/// </summary>
		private static void MatrixToRotatingAxesXYX(T3DMatrix M, out double Rx0, out double Ry, out double Rx1, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[0, 0], 1))
			{
				if (STDef.IsGtD(m[0, 0], -1))
				{
					// Math.Acos returns a value in [0, pi], so the middle angle is never negative
					// here; for m[0, 0] = 0 it is pi/2.
					Ry = Math.Acos(m[0, 0]);
					Rx0 = STDef.ArcTan2(m[1, 0], -m[2, 0]);
					Rx1 = STDef.ArcTan2(m[0, 1], m[0, 2]);
					return;
				}
				else
				{
					// At -1 the middle angle is exactly pi and the two outer rotations partly
					// cancel, hence the negated arctangent.
					Ry = Math.PI;
					Rx0 = -STDef.ArcTan2(-m[1, 2], m[1, 1]);
					Rx1 = 0.0;
				}
			}
			else
			{
				// At +1 there is no middle turn and both X rotations add, so Rx0 alone carries
				// their sum.
				Ry = 0.0;
				Rx0 = STDef.ArcTan2(-m[1, 2], m[1, 1]);
				Rx1 = 0.0;
			}
		}

		/// <summary>
		/// Same acos-based scheme with Rz as the middle angle: the outer angles come from the first
		/// column and the first row, and Rx1 is 0 in the degenerate cases.
		/// </summary>
		private static void MatrixToRotatingAxesXZX(T3DMatrix M, out double Rx0, out double Rz, out double Rx1, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[0, 0], 1))
			{
				if (STDef.IsGtD(m[0, 0], -1))
				{
					Rz = Math.Acos(m[0, 0]);
					Rx0 = STDef.ArcTan2(m[2, 0], m[1, 0]);
					Rx1 = STDef.ArcTan2(m[0, 2], -m[0, 1]);
					return;
				}
				else
				{
					Rz = Math.PI;
					Rx0 = -STDef.ArcTan2(m[2, 1], m[2, 2]);
					Rx1 = 0.0;
				}
			}
			else
			{
				Rz = 0.0;
				Rx0 = STDef.ArcTan2(m[2, 1], m[2, 2]);
				Rx1 = 0.0;
			}
		}

		/// <summary>
		/// Repeated Y axis: m[1, 1] gives the cosine of Rx, and Ry1 is set to 0 in the degenerate
		/// cases.
		/// </summary>
		private static void MatrixToRotatingAxesYXY(T3DMatrix M, out double Ry0, out double Rx, out double Ry1, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[1, 1], 1))
			{
				if (STDef.IsGtD(m[1, 1], -1))
				{
					Rx = Math.Acos(m[1, 1]);
					Ry0 = STDef.ArcTan2(m[0, 1], m[2, 1]);
					Ry1 = STDef.ArcTan2(m[1, 0], -m[1, 2]);
					return;
				}
				else
				{
					Rx = Math.PI;
					Ry0 = -STDef.ArcTan2(m[0, 2], m[0, 0]);
					Ry1 = 0.0;
				}
			}
			else
			{
				Rx = 0.0;
				Ry0 = STDef.ArcTan2(m[0, 2], m[0, 0]);
				Ry1 = 0.0;
			}
		}

		private static void MatrixToRotatingAxesYZY(T3DMatrix M, out double Ry0, out double Rz, out double Ry1, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[1, 1], 1))
			{
				if (STDef.IsGtD(m[1, 1], -1))
				{
					Rz = Math.Acos(m[1, 1]);
					Ry0 = STDef.ArcTan2(m[2, 1], -m[0, 1]);
					Ry1 = STDef.ArcTan2(m[1, 2], m[1, 0]);
					return;
				}
				else
				{
					Rz = Math.PI;
					Ry0 = -STDef.ArcTan2(-m[2, 0], m[2, 2]);
					Ry1 = 0.0;
				}
			}
			else
			{
				Rz = 0.0;
				Ry0 = STDef.ArcTan2(-m[2, 0], m[2, 2]);
				Ry1 = 0.0;
			}
		}

		/// <summary>
		/// Repeated Z axis: m[2, 2] gives the cosine of the middle angle, and Rz1 is 0 in the
		/// degenerate cases.
		/// </summary>
		private static void MatrixToRotatingAxesZXZ(T3DMatrix M, out double Rz0, out double Rx, out double Rz1, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[2, 2], 1))
			{
				if (STDef.IsGtD(m[2, 2], -1))
				{
					Rx = Math.Acos(m[2, 2]);
					Rz0 = STDef.ArcTan2(m[0, 2], -m[1, 2]);
					Rz1 = STDef.ArcTan2(m[2, 0], m[2, 1]);
					return;
				}
				else
				{
					Rx = Math.PI;
					Rz0 = -STDef.ArcTan2(-m[0, 1], m[0, 0]);
					Rz1 = 0.0;
				}
			}
			else
			{
				Rx = 0.0;
				Rz0 = STDef.ArcTan2(-m[0, 1], m[0, 0]);
				Rz1 = 0.0;
			}
		}

		private static void MatrixToRotatingAxesZYZ(T3DMatrix M, out double Rz0, out double Ry, out double Rz1, out T3DPoint vT)
		{
			var m = new TTransposedZeroIndex3DMatrix(M);
			vT = M.vT;
			if (STDef.IsLtD(m[2, 2], 1))
			{
				if (STDef.IsGtD(m[2, 2], -1))
				{
					Ry = Math.Acos(m[2, 2]);
					Rz0 = STDef.ArcTan2(m[1, 2], m[0, 2]);
					Rz1 = STDef.ArcTan2(m[2, 1], -m[2, 0]);
					return;
				}
				else
				{
					Ry = Math.PI;
					Rz0 = -STDef.ArcTan2(m[1, 0], m[1, 1]);
					Rz1 = 0.0;
				}
			}
			else
			{
				Ry = 0.0;
				Rz0 = STDef.ArcTan2(m[1, 0], m[1, 1]);
				Rz1 = 0.0;
			}
		}

		/// <summary>
		/// Because FixedAxesXYZtoMatrix and RotatingAxesZYXtoMatrix build the same product
		/// Rx*Ry*Rz, the fixed-axes readers reuse the rotating reader with the reversed letters and
		/// the same outputs. The next five readers follow the same pairing.
		/// </summary>
		private static void MatrixToFixedAxesXYZ(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			MatrixToRotatingAxesZYX(M, out Rx, out Ry, out Rz, out vT);
		}

		private static void MatrixToFixedAxesXZY(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			MatrixToRotatingAxesYZX(M, out Rx, out Ry, out Rz, out vT);
		}

		private static void MatrixToFixedAxesYXZ(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			MatrixToRotatingAxesZXY(M, out Rx, out Ry, out Rz, out vT);
		}

		private static void MatrixToFixedAxesYZX(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			MatrixToRotatingAxesXZY(M, out Rx, out Ry, out Rz, out vT);
		}

		private static void MatrixToFixedAxesZXY(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			MatrixToRotatingAxesYXZ(M, out Rx, out Ry, out Rz, out vT);
		}

		private static void MatrixToFixedAxesZYX(T3DMatrix M, out double Rx, out double Ry, out double Rz, out T3DPoint vT)
		{
			MatrixToRotatingAxesXYZ(M, out Rx, out Ry, out Rz, out vT);
		}

		/// <summary>
		/// For proper Euler forms the fixed and rotating builders differ only in which outer angle
		/// is on the left, so the rotating reader is called with Rx0 and Rx1 exchanged in the out
		/// list. The next five readers do the same.
		/// </summary>
		private static void MatrixToFixedAxesXYX(T3DMatrix M, out double Rx0, out double Ry, out double Rx1, out T3DPoint vT)
		{
			MatrixToRotatingAxesXYX(M, out Rx1, out Ry, out Rx0, out vT);
		}

		private static void MatrixToFixedAxesXZX(T3DMatrix M, out double Rx0, out double Rz, out double Rx1, out T3DPoint vT)
		{
			MatrixToRotatingAxesXZX(M, out Rx1, out Rz, out Rx0, out vT);
		}

		private static void MatrixToFixedAxesYXY(T3DMatrix M, out double Ry0, out double Rx, out double Ry1, out T3DPoint vT)
		{
			MatrixToRotatingAxesYXY(M, out Ry1, out Rx, out Ry0, out vT);
		}

		private static void MatrixToFixedAxesYZY(T3DMatrix M, out double Ry0, out double Rz, out double Ry1, out T3DPoint vT)
		{
			MatrixToRotatingAxesYZY(M, out Ry1, out Rz, out Ry0, out vT);
		}

		private static void MatrixToFixedAxesZXZ(T3DMatrix M, out double Rz0, out double Rx, out double Rz1, out T3DPoint vT)
		{
			MatrixToRotatingAxesZXZ(M, out Rz1, out Rx, out Rz0, out vT);
		}

		private static void MatrixToFixedAxesZYZ(T3DMatrix M, out double Rz0, out double Ry, out double Rz1, out T3DPoint vT)
		{
			MatrixToRotatingAxesZYZ(M, out Rz1, out Ry, out Rz0, out vT);
		}

		/// <summary>
		/// Goes through the matrix form, so it can change both the convention and the angle unit in
		/// one call. Any choice a reader makes in a degenerate case, such as a zeroed third angle,
		/// shows up in the returned location.
		/// </summary>
		public static TLocation ConvertLocation(TLocation location, TComplexRotationConvention sourceConvention, TComplexRotationConvention targetConvention)
		{
			return MatrixToLocation(LocationToMatrix(location, sourceConvention), targetConvention);
		}

		/// <summary>
		/// Dispatches on convention.Convention and, for the Euler forms, on MovableAxes. It passes
		/// location.P as the translation and N.A, N.B, N.C as the three angles. Any convention not
		/// listed gives the unit matrix.
		/// </summary>
		public static T3DMatrix LocationToMatrix(TLocation location, TComplexRotationConvention convention)
		{
			T3DMatrix m;
			// Degrees are turned into radians here: for 90 the factor gives 90 * pi / 180 = pi/2,
			// which is what MakeRotMatrix receives.
			double angleFactor = convention.AnglesInDegrees ? Math.PI / 180 : 1.0;
			switch (convention.Convention)
			{
				case TRotationConvention.XYZ:
					// For the six Tait-Bryan forms A is always the X angle, B the Y angle and C
					// the Z angle, whatever the sequence, because every builder takes them in Rx,
					// Ry, Rz order.
					if (convention.MovableAxes)
						m = RotatingAxesXYZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesXYZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.XZY:
					if (convention.MovableAxes)
						m = RotatingAxesXZYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesXZYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.YXZ:
					if (convention.MovableAxes)
						m = RotatingAxesYXZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesYXZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.YZX:
					if (convention.MovableAxes)
						m = RotatingAxesYZXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesYZXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.ZXY:
					if (convention.MovableAxes)
						m = RotatingAxesZXYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesZXYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.ZYX:
					if (convention.MovableAxes)
						m = RotatingAxesZYXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesZYXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				// For the six proper Euler forms A is the first repeated-axis angle, B the middle
				// angle and C the second repeated-axis angle.
				case TRotationConvention.XYX:
					if (convention.MovableAxes)
						m = RotatingAxesXYXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesXYXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.XZX:
					if (convention.MovableAxes)
						m = RotatingAxesXZXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesXZXtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.YXY:
					if (convention.MovableAxes)
						m = RotatingAxesYXYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesYXYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.YZY:
					if (convention.MovableAxes)
						m = RotatingAxesYZYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesYZYtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.ZXZ:
					if (convention.MovableAxes)
						m = RotatingAxesZXZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesZXZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				case TRotationConvention.ZYZ:
					if (convention.MovableAxes)
						m = RotatingAxesZYZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					else
						m = FixedAxesZYZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, angleFactor * location.N.C, location.P);
					break;
				// The axis-angle vector is scaled to radians like the other angle forms.
				case TRotationConvention.AxisAngle:
					m = T3DMatrix.FromAxisAngle(location.P, angleFactor * new T3DPoint(location.N.A, location.N.B, location.N.C));
					break;
				// The two-angle forms reuse the fixed-axes builders with the unused angle set to 0,
				// as CalcVectorAngles reads them back: A is the angle about the first named axis,
				// B about the second. AB maps to X then Y, AC to X then Z, BA to Y then X, and BC to Y then Z.
				case TRotationConvention.AB:
					m = FixedAxesXYZtoMatrix(angleFactor * location.N.A, angleFactor * location.N.B, 0.0, location.P);
					break;
				case TRotationConvention.AC:
					m = FixedAxesXZYtoMatrix(angleFactor * location.N.A, 0.0, angleFactor * location.N.B, location.P);
					break;
				case TRotationConvention.BA:
					m = FixedAxesYXZtoMatrix(angleFactor * location.N.B, angleFactor * location.N.A, 0.0, location.P);
					break;
				case TRotationConvention.BC:
					m = FixedAxesYZXtoMatrix(0.0, angleFactor * location.N.A, angleFactor * location.N.B, location.P);
					break;
				// The four N values are used as quaternion components X, Y, Z, W as given, and
				// angleFactor is not applied to them.
				case TRotationConvention.QuaternionXYZW:
					m = (new TQuaternion(location.N.A, location.N.B, location.N.C, location.N.D)).ToMatrix(location.P);
					break;
				case TRotationConvention.NormalVector: // для обратных преобразований НЕ является однозначным
					// Only the first three N values are used; MatrixToLocation reads this
					// direction back from vZ.
					m = new T3DMatrix(location.P, new T3DPoint(location.N.A, location.N.B, location.N.C));
					break;
				default:
					// The unit matrix is returned here, so location.P is not carried into the
					// result either.
					m = T3DMatrix.Unit; // на входе ошибка
					break;
			}
			return m;
		}

		/// <summary>
		/// Mirror of LocationToMatrix: each Euler case runs the matching reader and stores the
		/// three angles in A, B, C with D set to 0. The other forms write their own fields, and an
		/// unknown convention yields a default TLocation.
		/// </summary>
		public static TLocation MatrixToLocation(T3DMatrix matrix, TComplexRotationConvention convention)
		{
			TLocation l;
			// Radians go back to degrees here, so pi/6 from a reader becomes 30.
			double AnglesFactor = convention.AnglesInDegrees ? 180 / Math.PI : 1.0;
			double Rx, Ry, Rz;
			T3DPoint p;
			// In the proper Euler cases the locals Rx, Ry, Rz hold the first, middle and last
			// angle in that order, whatever axes the convention names.
			switch (convention.Convention)
			{
				case TRotationConvention.XYZ:
					if (convention.MovableAxes)
						MatrixToRotatingAxesXYZ(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesXYZ(matrix, out Rx, out Ry, out Rz, out p);
					// Output order matches the input order used by LocationToMatrix, so a matrix
					// read with one convention and rebuilt with the same convention reproduces the
					// same rotation.
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.XZY:
					if (convention.MovableAxes)
						MatrixToRotatingAxesXZY(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesXZY(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.YXZ:
					if (convention.MovableAxes)
						MatrixToRotatingAxesYXZ(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesYXZ(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.YZX:
					if (convention.MovableAxes)
						MatrixToRotatingAxesYZX(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesYZX(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.ZXY:
					if (convention.MovableAxes)
						MatrixToRotatingAxesZXY(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesZXY(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.ZYX:
					if (convention.MovableAxes)
						MatrixToRotatingAxesZYX(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesZYX(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				// Rx and Rz here carry the two X angles of the XYX form, so A and C are both X
				// rotations.
				case TRotationConvention.XYX:
					if (convention.MovableAxes)
						MatrixToRotatingAxesXYX(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesXYX(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.XZX:
					if (convention.MovableAxes)
						MatrixToRotatingAxesXZX(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesXZX(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.YXY:
					if (convention.MovableAxes)
						MatrixToRotatingAxesYXY(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesYXY(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.YZY:
					if (convention.MovableAxes)
						MatrixToRotatingAxesYZY(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesYZY(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.ZXZ:
					if (convention.MovableAxes)
						MatrixToRotatingAxesZXZ(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesZXZ(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.ZYZ:
					if (convention.MovableAxes)
						MatrixToRotatingAxesZYZ(matrix, out Rx, out Ry, out Rz, out p);
					else
						MatrixToFixedAxesZYZ(matrix, out Rx, out Ry, out Rz, out p);
					l = new TLocation(p.X, p.Y, p.Z, AnglesFactor * Rx, AnglesFactor * Ry, AnglesFactor * Rz, 0.0);
					break;
				case TRotationConvention.AxisAngle:
					// Position is taken from ToAxisAngle's point output, not from matrix.vT as in
					// the other forms.
					matrix.ToAxisAngle(out T3DPoint pnt, out T3DPoint vct, out double angle);
					angle *= AnglesFactor;
					// The axis components are each multiplied by the angle, so A, B, C form one
					// rotation vector whose length scales with the angle. This is the form
					// LocationToMatrix scales back by angleFactor.
					l = new TLocation(pnt.X, pnt.Y, pnt.Z, angle * vct.X, angle * vct.Y, angle * vct.Z, 0.0);
					break;
				case TRotationConvention.AB:
					// Only the Z axis vector of the matrix is used, so any turn about that vector
					// is lost. The two axis indexes pick which pair of angles CalcVectorAngles
					// returns, in the A-then-B order that LocationToMatrix expects.
					VML.CalcVectorAngles(matrix.vZ, 1, 2, out Rx, out Ry);
					l = new TLocation(matrix.vT.X, matrix.vT.Y, matrix.vT.Z, AnglesFactor * Rx, AnglesFactor * Ry, 0.0, 0.0);
					break;
				case TRotationConvention.AC:
					VML.CalcVectorAngles(matrix.vZ, 1, 3, out Rx, out Ry);
					l = new TLocation(matrix.vT.X, matrix.vT.Y, matrix.vT.Z, AnglesFactor * Rx, AnglesFactor * Ry, 0.0, 0.0);
					break;
				case TRotationConvention.BA:
					VML.CalcVectorAngles(matrix.vZ, 2, 1, out Rx, out Ry);
					l = new TLocation(matrix.vT.X, matrix.vT.Y, matrix.vT.Z, AnglesFactor * Rx, AnglesFactor * Ry, 0.0, 0.0);
					break;
				case TRotationConvention.BC:
					VML.CalcVectorAngles(matrix.vZ, 2, 3, out Rx, out Ry);
					l = new TLocation(matrix.vT.X, matrix.vT.Y, matrix.vT.Z, AnglesFactor * Rx, AnglesFactor * Ry, 0.0, 0.0);
					break;
				case TRotationConvention.QuaternionXYZW:
					// The quaternion is built from the whole matrix, and AnglesFactor is not
					// applied to its components.
					TQuaternion q = new TQuaternion(matrix);
					l = new TLocation(matrix.vT.X, matrix.vT.Y, matrix.vT.Z, q.X, q.Y, q.Z, q.W);
					break;
				case TRotationConvention.NormalVector: // для обратных преобразований НЕ является однозначным
					// Stores only the translation and the vZ axis; vX and vY are dropped, and D is
					// 0.
					l = new TLocation(matrix.vT.X, matrix.vT.Y, matrix.vT.Z, matrix.vZ.X, matrix.vZ.Y, matrix.vZ.Z, 0.0);
					break;
				default:
					// An unknown convention yields a default-constructed TLocation, so the
					// matrix's translation is not kept.
					l = new TLocation(); // на входе ошибка
					break;
			}
			return l;
		}
	}
}
