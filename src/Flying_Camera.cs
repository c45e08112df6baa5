using UnityEngine;

public class Flying_Camera : MonoBehaviour {

    Transform mount;
    // The share of the remaining way flown per second: the camera arrives in about a second.
    const float rate = 5;

    public void setMount(Transform target)
    {
        mount = target;
    }

    void LateUpdate () {
        if (mount == null)
        {
            return;
        }
        transform.position = Vector3.Lerp(transform.position, mount.position, rate * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, mount.rotation, rate * Time.deltaTime);
    }
}
