using UnityEngine;

public class smokeHandler : MonoBehaviour
{
    public GameObject smoke1;
    public GameObject smoke2;
    public GameObject smoke3;
    public GameObject smoke4;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// These only switch smoke on; nothing here turns it off again.
    /// </summary>
    public void activeSmoke1()
    {
        smoke1.SetActive(true);
    }
    public void activeSmoke2()
    {
        smoke2.SetActive(true);
    }
}
