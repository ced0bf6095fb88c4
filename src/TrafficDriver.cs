using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Traffic driver. Manager calls TrafficStart once at scene start; FrontTrigger stops it behind
/// other drivers.
/// </summary>
public class TrafficDriver : BaseDriver
{
    public void TrafficStart(){
        BaseDriverStart();
    }

    // Update is called once per frame
    void Update()
    {
        BaseDriverUpdate();
    }
}
