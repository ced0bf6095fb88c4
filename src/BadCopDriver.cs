using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// BadCopStart is private and called from nowhere shown, so agent may stay unset.
/// </summary>
public class BadCopDriver : BaseDriver
{
    void BadCopStart(){
        BaseDriverStart();

    }
    // Update is called once per frame
    void Update()
    {
        BaseDriverUpdate();

    }
}
