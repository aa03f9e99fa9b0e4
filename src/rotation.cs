using UnityEngine;

public class rotation : MonoBehaviour
{

    public float speed;

    // Update is called once per frame
    void Update()
    {
        // deltaTime makes speed degrees per second about local up, frame-rate independent.
        transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.Self);
    }
}
