/*
 * Gives every driver type the same route following. BaseDriverStart picks one random object tagged
 * Paths, copies its children's positions as waypoints and sends the NavMeshAgent to a random one.
 * The subclass calls BaseDriverUpdate each frame; it moves on to the next waypoint within 0.5
 * units and holds the agent for a 5 second transaction while Arrived is set. Gas drains as the
 * route cycles, and GetStatus turns gas and inRoute into one of the Status strings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BaseDriver : MonoBehaviour
{
    public enum DriverType{
        RESOURCE,
        ATTACKER,
        DEFENDER,
    }
    public DriverType type;
    public Manager Owner;
    public string[] Status = {"No Gas", "Low Gas", "In Route", "Roaming"};
    public NavMeshAgent agent;

    public GameObject Points;
    public List<Vector3> wayPoints;

    public string Name;
    public float TotalGas, CurrentGas;
    public float milage;
    public float inactiveTimer;
    public float TransactionTimer = 5;
    public int destPoint;
    public int Cash;
    public bool active;
    public bool Arrived;
    public bool inRoute;
    public bool OtherAffect;
    
    public void BaseDriverStart(){

        Name = name;

        agent = GetComponent<NavMeshAgent>();

        // If no object is tagged Paths, the range is empty and reading index 0 of the empty array
        // throws.
        Points = GameObject.FindGameObjectsWithTag("Paths")[Random.Range(0, GameObject.FindGameObjectsWithTag("Paths").Length)];

        for(int i = 0; i < Points.transform.childCount; i++){
            wayPoints.Add(Points.transform.GetChild(i).position);
        }
        TotalGas = 100;
        CurrentGas = TotalGas;

        destPoint = Random.Range(0, wayPoints.Count);
        agent.destination = wayPoints[destPoint];
        // With autoBraking off and a stopping distance of zero, the agent keeps its speed through
        // each waypoint.
        agent.autoBraking = false;
        active = true;
        agent.stoppingDistance = 0;
    }

    public void GotoNextPoint(){
        if(wayPoints.Count == 0)
            return;

        OtherAffect = false;
        agent.destination = wayPoints[destPoint];
        // The destination is taken before the index moves on, so destPoint names the waypoint
        // after the current target. With 8 waypoints, driving to 7 sets destPoint to 0.
        destPoint = (destPoint + 1) % wayPoints.Count;
        // Gas drops by 6.25, a sixteenth of 100, whenever the new index is a multiple of 4. With 8
        // waypoints that happens twice a lap, and 16 such drops empty a full tank.
        if(destPoint % 4 == 0){
            CurrentGas -= (100f/16);
        }
    }

    public void BaseDriverUpdate(){
        milage = agent.remainingDistance;

        if(Arrived == true){
            // While Arrived is set the timer runs down and the agent is held. Once the timer falls
            // below zero the agent is released and the timer refills to 5.
            TransactionTimer -= Time.deltaTime;
            agent.isStopped = true;
        }

        if(Arrived == true && TransactionTimer < 0){
            Arrived = false;
            TransactionTimer = 5;
            agent.isStopped = false;
        }
        
        // pathPending keeps a stale short remainingDistance, read while a path is still being
        // computed, from skipping waypoints.
        if(active == true && !agent.pathPending && agent.remainingDistance < 0.5f)
            GotoNextPoint();
    }

    string DriverStatus(){
        // Gas keeps dropping past zero, so anything at or below zero reads "No Gas".
        if(CurrentGas <= 0){
            return Status[0];
        }
        // Low Gas means 35 percent or less, which is 35 when TotalGas is 100.
        if(CurrentGas <= TotalGas * 0.35){
            return Status[1];
        }
        if(inRoute == true){
            return Status[2];
        }
       return Status[3];
    }

    public string GetStatus(){
        return DriverStatus();
    }
}
