/*
 * Composes transform matrices by placing two temporary GameObjects in a parent-child pair, letting
 * Unity's transform hierarchy do the matrix arithmetic, then destroying both before returning.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;

namespace Assets.Scripts.Helper.Transformations
{
	public class AditionalTransformHelper
	{
		/// <summary>
		/// Places the object at localObjectMatrix and parents it to an unrotated helper, keeping
		/// its world pose. The helper is then rotated by the Euler angles and the saved world pose
		/// restored. The resulting local TRS is the object's matrix expressed in the rotated frame.
		/// </summary>
		public static Matrix4x4 AddAditionalTransform(Matrix4x4 localObjectMatrix, Vector3 aditionalToolTransform, RobotType robotType)
		{
			GameObject endEffector = new GameObject();
			GameObject workObj = new GameObject();
			MathUtils.SetTransformFromLocalMatrix(workObj.transform, localObjectMatrix);
			workObj.transform.SetParent(endEffector.transform, true);
			Matrix4x4 workObjMatrix = workObj.transform.localToWorldMatrix;
			endEffector.transform.localEulerAngles = aditionalToolTransform;
			MathUtils.SetTransformFromWorldMatrix(workObj.transform, workObjMatrix);
			Matrix4x4 result;
			result = Matrix4x4.TRS(workObj.transform.localPosition, workObj.transform.localRotation, workObj.transform.localScale);
			GameObject.Destroy(endEffector);
			GameObject.Destroy(workObj);
			return result;
		}

		/// <summary>
		/// Once the helper takes aditionalTransform as its local matrix, the object's world pose is
		/// aditionalTransform times localObjectMatrix; the result keeps that position and rotation
		/// with scale reset to one.
		/// </summary>
		public static Matrix4x4 AddAditionalTransform(Matrix4x4 localObjectMatrix, Matrix4x4 aditionalTransform)
		{
			GameObject endEffector = new GameObject();
			GameObject workObj = new GameObject();
			MathUtils.SetTransformFromLocalMatrix(workObj.transform, localObjectMatrix);
			workObj.transform.SetParent(endEffector.transform, true);
			MathUtils.SetTransformFromLocalMatrix(endEffector.transform, aditionalTransform);
			Matrix4x4 result = Matrix4x4.TRS(workObj.transform.position, workObj.transform.rotation, Vector3.one);
			GameObject.Destroy(endEffector);
			GameObject.Destroy(workObj);
			return result;
		}
	}
}
