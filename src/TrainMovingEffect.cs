/*
 * At start, plays the default Animation on both brick objects.
 */
using UnityEngine;

public class TrainMovingEffect : MonoBehaviour
{
    public GameObject brick1;
    public GameObject brick2;

    private void Start()
    {
        brick1.GetComponent<Animation>().Play();
        brick2.GetComponent<Animation>().Play();
    }
}
