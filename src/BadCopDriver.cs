using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Bad cop. Manager calls BadCopStart once at scene start, which assigns agent and the route.
/// </summary>
public class BadCopDriver : BaseDriver
{
    public void BadCopStart(){
        BaseDriverStart();

    }
    // Update is called once per frame
    void Update()
    {
        BaseDriverUpdate();

    }
}
