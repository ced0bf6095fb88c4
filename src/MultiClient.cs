/*
 * A client with several drop-off spots. MultiClientStart runs the shared setup and records each
 * child's world position, and a left click makes this client the Manager's selection.
 */
using UnityEngine;

public class MultiClient : BaseClient
{
    Vector3[] ClientSpot;

    public void MultiClientStart(){
        BaseStart();
        // Positions are copied at start, so moving the children later does not change ClientSpot.
        ClientSpot = new Vector3[transform.childCount];
        for(int i = 0; i < transform.childCount; i++){
            ClientSpot[i] = transform.GetChild(i).position;
        }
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
        BaseUpdate();
        if(Owner.SelectedDriver != gameObject){
            Selected = false;
        }
    }
}
