/*
 * Each late frame, projects topLeft and bottomRight through sourceCamera into screen space. It
 * then sets this camera's viewport to the area between them and scales its orthographic size by
 * that area's height, with fullSize as the size for a full-height viewport.
 */
using UnityEngine;

/// <summary>
/// 视口摄像头（摄像头）
/// </summary>
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour {
	public Camera sourceCamera;
	public Transform topLeft;   //左上角
	public Transform bottomRight;   //右下角
	public float fullSize = 1f; //摄像头大小

	private Camera mCam;    //缓存摄像头

	/// <summary>
	/// 初始化
	/// </summary>
	void Start() {
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// 帧结束计算3D摄像头的视口(范围)
	/// </summary>
	void LateUpdate() {
		if (topLeft != null && bottomRight != null) {
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);		//左上角
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);	//右下角

			// Pixels divided by screen size give 0–1 viewport values, and screen y grows upward,
			// so br.y is the bottom edge. On a screen 1000 pixels tall, tl.y 800 and br.y 300 give
			// y 0.3 and height 0.5.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float scaledSize = fullSize * rect.height;	//摄像头视野范围

			// The values are assigned only when they change.
			if (mCam.rect != rect) mCam.rect = rect;
			if (mCam.orthographicSize != scaledSize) mCam.orthographicSize = scaledSize;
		}
	}
}
