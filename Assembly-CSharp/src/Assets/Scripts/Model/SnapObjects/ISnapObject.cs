using UnityEngine;

namespace Assets.Scripts.Model.SnapObjects
{
	/// <summary>
	/// Интерфейс объекта привязки.
	/// </summary>
	public interface ISnapObject
	{
		/// <summary>
		/// Расчитать вектор нормали объекта.
		/// </summary>
		/// <returns>Вектор нормали.</returns>
		Vector3 GetCenterNormal();

		/// <summary>
		/// Расчитать дистанцию до точки от координаты указателя мыши.
		/// </summary>
		/// <returns>Дистанция в пикселях до мыши.</returns>
		/// <param name="imageWCS">Матрица объекта в глобальной СК.</param>
		/// <param name="cameraWorldToClip">Матрица перевода из GlobalWCS в clip space камеры.</param>
		/// <param name="cameraPixelRect">Pixel Rect камеры.</param>
		/// <param name="screenPoint">Экранные координаты указателя мыши.</param>
		/// <param name="simplifySearchMethod">Способ поиска: абсолютный или приближенный.</param>
		float GetDistanceToVisualObject(
				Matrix4x4 imageWCS,
				Matrix4x4 cameraWorldToClip,
				Rect cameraPixelRect,
				Vector3 screenPoint,
				bool simplifySearchMethod = true
			);

		/// <summary>
		/// Расчитать дистанцию до ближайшей привязки.
		/// </summary>
		/// <param name="imageWCS">Матрица объекта в глобальной СК.</param>
		/// <param name="cameraWorldToClip">Матрица перевода из GlobalWCS в clip space камеры.</param>
		/// <param name="cameraPixelRect">Pixel Rect камеры.</param>
		/// <param name="screenPoint">Экранные координаты указателя мыши.</param>
		/// <param name="snapPointPosWCS">Расчитанная координата привязки в глобальной СК.</param>
		/// <param name="snapObjectNormal">Вектор нормали привязки.</param>
		float GetDistanceToNearSnapPoint(
				Matrix4x4 imageWCS,
				Matrix4x4 cameraWorldToClip,
				Rect cameraPixelRect,
				Vector3 screenPoint,
				out Vector3 snapPointPosWCS,
				out Vector3 snapObjectNormal
			);

		/// <summary>
		/// Глубокое копирование объекта.
		/// </summary>
		ISnapObject Clone();
	}
}
