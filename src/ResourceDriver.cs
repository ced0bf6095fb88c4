/*
 * The delivering driver, tagged RESOURCE and given avoidance priority 20. ClientDetection adds
 * each served client to clients and raises Deliveries, which the HUD sums into the score.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class ResourceDriver : BaseDriver
{
    GameItem.Item itemRequested;

    public float distFromClient;

    public List<BaseClient> clients;
    public bool Selected; //public for debug
    public int Deliveries;
    public void ResourceStart(){
        type = DriverType.RESOURCE;
        BaseDriverStart();
        agent.avoidancePriority = 20;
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
