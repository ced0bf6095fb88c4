using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Good cop. Manager calls GoodCopStart once at scene start, which assigns agent and the route.
/// </summary>
public class GoodCopDriver : BaseDriver
{
    
    public void GoodCopStart(){
        BaseDriverStart();
    }
    // Update is called once per frame
    void Update()
    {
        BaseDriverUpdate();
    }
}
