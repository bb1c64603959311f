/*
 * Keeps the camera at the offset from its target that Initialize captures, and copies a damped
 * share of the target's roll.
 */
using UnityEngine;

public class CamaraFollowing : MonoBehaviour
{
    public GameObject Target;
    Vector3 mvDiffInPos;

    void Start()
    {

    }

    public void Initialize()
    {
        transform.position = new Vector3(0, -0.895f, -8.67f);
        transform.eulerAngles = Vector3.zero;
        // Target must be assigned before this call, because the offset is measured from the fixed
        // pose set just above.
        mvDiffInPos = Target.transform.position - transform.position;
    }
    // Update is called once per frame
    void LateUpdate()
    {
        if (Target != null)
        {
            transform.position = new Vector3(Target.transform.position.x - mvDiffInPos.x, Target.transform.position.y - mvDiffInPos.y, Target.transform.position.z - mvDiffInPos.z);
            float tfZ = Target.transform.eulerAngles.z;
            // Roll within 0–80 is quartered (40 becomes 10), roll within 280–360 is pulled toward
            // 360 (340 becomes 355), and other angles pass through unchanged.
            if (tfZ > 0 && tfZ < 80)
            {
                tfZ = tfZ / 4f;
            }
            if (tfZ > 280 && tfZ < 360)
            {
                tfZ = 360f - (360f - tfZ) / 4f;
            }

            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, tfZ);
        }
    }
}
