/*
 * Sets up a defender: DefenseStart tags it DEFENDER and builds the shared route. Each frame it
 * follows that route and drops Selected once the Manager's selection moves elsewhere.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class DefenseDriver : BaseDriver
{
    public int state;
    private AttackDriver Target;
    private ResourceDriver Friendly;
    public bool Selected;
    
    
    public void DefenseStart(){
        type = DriverType.DEFENDER;

        BaseDriverStart();
        
        // A lower number outranks 20, the value set on resource drivers.
        agent.avoidancePriority = 18;
    }

    private void OnMouseOver(){
        if(Input.GetMouseButtonDown(0)){
            Selected = true;
            Owner.SelectedDriver = gameObject;
        }
    }

    // Update is called once per frame
    void Update()
    {
        BaseDriverUpdate();

        if(Owner.SelectedDriver != gameObject){
            Selected = false;
        }

    }
}
