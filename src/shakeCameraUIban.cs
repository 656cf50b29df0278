/*
 * Shakes this object's local position, and optionally its rotation, around a pose captured when
 * Shake is called. Shake sets intensity to coef_shake_intensity. Each LateUpdate lowers it by
 * shake_decay and moves the object to a random point within that radius of the rest position. Once
 * intensity reaches zero, the exact rest pose is restored. With the defaults, 0.3 / 0.002 gives
 * about 150 frames.
 */
using UnityEngine;

public class shakeCameraUIban : MonoBehaviour
{
    public Vector3 originPosition;
    public Quaternion originRotation;
    public Quaternion baseRotation;
    public float shake_intensity;
    public bool shook;
    public bool shookRot;
    private GameObject cachedGameObject;
    public Vector3 onTerrainPos = Vector3.zero;
    public float shake_decay = 0.002f;
    public float coef_shake_intensity = 0.3f;
    private Vector3 restPosition = Vector3.zero;
    private Quaternion restRotation = Quaternion.identity;

    void Awake()
    {
        cachedGameObject = gameObject;
        Debug.LogError("rrrtretertertertertert222");
    }

    void LateUpdate()
    {
        if (shake_intensity > 0f && shook)
        {
            shake_intensity -= shake_decay;
            if (shake_intensity <= 0f)
            {
                shook = false;
                shake_intensity = 0f;
                transform.localPosition = restPosition;
                transform.localRotation = restRotation;
            }
            else
            {
                // Offsets are always taken from the rest pose, so they do not build up from frame
                // to frame.
                originPosition = restPosition;
                originRotation = restRotation;
                transform.localPosition = originPosition + Random.insideUnitSphere * shake_intensity;
                if (shookRot)
                {
                    transform.localRotation = new Quaternion(
                        originRotation.x + Random.Range(-shake_intensity, shake_intensity) * 0.2f,
                        originRotation.y + Random.Range(-shake_intensity, shake_intensity) * 0.2f,
                        originRotation.z + Random.Range(-shake_intensity, shake_intensity) * 0.2f,
                        originRotation.w + Random.Range(-shake_intensity, shake_intensity) * 0.2f);
                }
            }
        }
    }

    public void Shake()
    {
        shake_intensity = coef_shake_intensity;
        shook = true;
        // Needs Awake to have run first. If called during a shake, it records the currently offset
        // pose as the new rest pose.
        restPosition = cachedGameObject.transform.localPosition;
        restRotation = cachedGameObject.transform.localRotation;
        Debug.LogError("rrrtretertertertertert444");
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
