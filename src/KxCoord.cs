/*
 * Draws gizmo axes for this transform: red along right, green along up and blue along forward,
 * each ending in a wire sphere.
 */
using UnityEngine;

/// <summary>3D坐标系工具</summary>
public class KxCoord : MonoBehaviour {
	
	/// <summary>坐标系的子轴在父轴之上的缩放比例,当父轴的缩放值为0时,子轴将消失</summary> 
	public float userScale = 1.0f;
	
    void OnDrawGizmos() {
        // Axis length grows with camera distance, so the axes keep a steady on-screen size; a
        // camera 10 units away with userScale 0.2 gives 2-unit axes and 0.2-radius spheres.
        float dist = Vector3.Distance(Camera.current.transform.position, transform.position) * userScale;
        Vector3 pos = transform.position;
        Vector3 posX  = pos + transform.right   * dist;
        Vector3 posY  = pos + transform.up      * dist;
        Vector3 posZ  = pos + transform.forward * dist;
        Gizmos.color = Color.red;
        Gizmos.DrawLine(pos, posX);
        Gizmos.DrawWireSphere(posX, 0.1f * dist);
        Gizmos.color = Color.green;
        Gizmos.DrawLine(pos, posY);
        Gizmos.DrawWireSphere(posY, 0.1f * dist);
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(pos, posZ);
        Gizmos.DrawWireSphere(posZ, 0.1f * dist);
    }

}
