/*
 * Projects a point above a role's collider from the main 3D camera onto a separate health-UI
 * camera, so this object hovers over the role's head. Awake finds both cameras once and gives each
 * instance a sequence number from a shared static counter. The owner turns it on with
 * setHealthActive and must call UpdateSelf each frame to reposition it. While out of the camera's
 * valid range it is hidden, and it reappears when the role comes back.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	/// <summary>
	/// Shared counter incremented in Awake; each instance keeps its own copy in
	/// mRoleInstanceNumber.
	/// </summary>
	public static float instNumber = 0;
	private Camera m_Camera3d;//MainCamera
	private Camera m_Camera2d;//healthCamera
	private float m_invRatioWidth;//1/看UI錄屏長寬比
	private float m_invRatioHeight;//1/看UI錄屏長寬比
	private bool b_InWork = false;
	private float mRoleInstanceNumber = 0;
	
	public xdBaseRoleLogicHealthTip brotherObj;
	public xdBaseRoleLogic role;
	void Awake()
	{
		GameObject MainCamera = GameObject.Find("MainCameraBack");
		if(MainCamera)
		{
			m_Camera3d = MainCamera.GetComponent<Camera>();
			m_Camera2d = GameObject.Find("healthUICamera").GetComponent<Camera>();
			// Inverse of the health camera's screen size in pixels, so the pixel coordinates later
			// become 0..1 viewport fractions.
			m_invRatioWidth = 1f / m_Camera2d.GetScreenWidth();
			m_invRatioHeight = 1f / m_Camera2d.GetScreenHeight();
			mRoleInstanceNumber = instNumber;
			instNumber++;
		}
	}
	void Start ()
	{
	}
	public void setHealthActive(bool isTrue)
	{
		b_InWork = isTrue;
		gameObject.SetActive(b_InWork);
		if(b_InWork)
		{
			brotherObj.activeNameText();
		}
	}
	public void  UpdateSelf()
	{
		// If either camera is missing, b_InWork is cleared in the else branch, and nothing moves
		// until setHealthActive(true) is called again.
		if(b_InWork && m_Camera3d && m_Camera2d)
		{
			Vector3 isNear = role.footMan.transform.position - cameraControl.inst.onTerrainPos;
			isNear.y = 0;
			// Horizontal squared distance is compared with curCamValidRange directly, so that
			// value acts as a squared range.
			if(isNear.sqrMagnitude > cameraControl.inst.curCamValidRange)
			{
				if(gameObject.activeInHierarchy)
				{
					gameObject.SetActive(false);
				}
				return;
			}
			else
			{
				if(!gameObject.activeInHierarchy)
				{
					gameObject.SetActive(true);
					brotherObj.activeNameText();
				}
			}
			
			//调整过头顶UI高度
			Vector3 PosySetUp = role.footMan.transform.position;
			// Places the anchor half a unit above the top of the role's collider.
			PosySetUp.y = PosySetUp.y + (role.myCollider.bounds.size.y + 0.5f);
			
			Vector3 worldToScreen3d = m_Camera3d.WorldToScreenPoint(PosySetUp);
			// Pixel to viewport fraction, e.g. x = 640 on a 1280-wide screen gives 0.5.
			worldToScreen3d.x *= m_invRatioWidth;
			worldToScreen3d.y *= m_invRatioHeight;
			// Depth 0.001 per instance, e.g. instance 3 sits at 0.003, so overlapping bars get
			// distinct depths.
			worldToScreen3d.z = 0.001f*mRoleInstanceNumber;
			Vector3 _2dUICamerPose = m_Camera2d.ViewportToWorldPoint(worldToScreen3d);
			transform.position = _2dUICamerPose;
		}
		else
		{
			if(!m_Camera3d || !m_Camera2d)
			{
				b_InWork = false;
			}
		}
	}
}
