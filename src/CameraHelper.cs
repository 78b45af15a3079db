/*
 * Converts a world position to screen pixels for an orthographic camera by mapping its half-width
 * and half-height onto half the screen.
 */
using UnityEngine;

public class CameraHelper
{
		// スクリーン座標を計算
		public static Vector2 CalcScreenPositionFromWorld( Camera camera, Vector3 worldPos )
		{
				float cameraPositionX = worldPos.x - camera.transform.position.x;
				float cameraPositionY = worldPos.y - camera.transform.position.y;
				// orthographicSize is the half-height in world units, and aspect times it gives
				// the half-width. Y is negated, so a higher world Y gives a smaller screen Y.
				float height = camera.orthographicSize;
				float width = camera.aspect*height;
				
				return new Vector2(
						(cameraPositionX*(Screen.width*0.5f / width)) + Screen.width*0.5f ,
						(-cameraPositionY*(Screen.height*0.5f / height)) + Screen.height*0.5f);
		}
}
