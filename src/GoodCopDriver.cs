using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// GoodCopStart is private and called from nowhere shown, so agent may stay unset.
/// </summary>
public class GoodCopDriver : BaseDriver
{
    
    void GoodCopStart(){
        BaseDriverStart();
    }
    // Update is called once per frame
    void Update()
    {
        BaseDriverUpdate();
    }
}
