using UnityEngine;
using App.GameFlags;

public class debugUI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    void Awake()
    {
        // Runs in Awake so the mask change is made before any Start.
        DebugManager.Ins.ChangeDarkMask(this.gameObject);
            
}

    // Update is called once per frame
    void Update()
    {

    }
}
