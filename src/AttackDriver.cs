using Photon.Pun;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

/// <summary>
/// Raider driver. Manager calls AttackStart once at scene start, which sets Owner before any Update
/// runs, since Update reads Owner.
/// </summary>
public class AttackDriver : BaseDriver
{   
    public int state;
    private ResourceDriver Target;
    private DefenseDriver Enemy;
    public bool Selected;

    public void AttackStart(){
        type = DriverType.ATTACKER;

        BaseDriverStart();
        // Speed and avoidance priority are set after BaseDriverStart because agent is only assigned
        // there. No frame passes between the two, so the first route leg already runs at this speed.
        agent.speed = 2.5f;
        agent.avoidancePriority = 19;
    }

    private void OnMouseOver(){
        if(Input.GetMouseButtonDown(0)){
            Selected = true;
            Owner.SelectedDriver = gameObject;
        }
    }
    private void StateFunction(){
        switch(state){
            case 0:
            break;

            case 1://START
            break;

            case 2://ATTACK
            break;

            case 3://CAPTURE
            break;
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        // Only one driver stays selected at a time: any click elsewhere clears this flag on the
        // next frame.
        if(Owner.SelectedDriver != gameObject){
            Selected = false;
        }
        BaseDriverUpdate();

        // A target overrides the waypoint destination that BaseDriverUpdate may have just set this
        // frame.
        if(Target){
            agent.destination = Target.transform.position;
        }
    }
}
