/*
 * Front sensor for traffic cars: while a TrafficDriver's trigger overlaps any driver, its
 * NavMeshAgent stops, and it resumes on exit. All handlers do nothing while OtherAffect is set.
 */
using UnityEngine;

public class FrontTrigger : MonoBehaviour
{
    BaseDriver ME;
    // Start is called before the first frame update
    void Start()
    {
        ME = GetComponentInParent<BaseDriver>();
    }

    private void OnTriggerEnter(Collider other) {
        if(ME.OtherAffect == false){
            if(GetComponentInParent<TrafficDriver>() && other.GetComponent<BaseDriver>()){
                ME.agent.isStopped = true;
            }
        }
    }

    private void OnTriggerStay(Collider other) {
        if(ME.OtherAffect == false){
            if(GetComponentInParent<TrafficDriver>() && other.GetComponent<BaseDriver>()){
                ME.agent.isStopped = true;
            }
        }
    }

    /// <summary>
    /// Leaving one driver resumes the car even if another is still inside. OnTriggerStay stops it
    /// again on the next physics step.
    /// </summary>
    private void OnTriggerExit(Collider other) {
        if(ME.OtherAffect == false){
            if(GetComponentInParent<TrafficDriver>() && other.GetComponent<BaseDriver>()){
                ME.agent.isStopped = false;
            }
        }
    }
}
