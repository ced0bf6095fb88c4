using UnityEngine;

//* * * * * *
//
//1 Store per Client that they want items From
//
//
// * * * * * 
public class OneClient : BaseClient
{
    Vector3 ClientSpot;
    /// <summary>
    /// OneClientStart needs at least one child transform; GetChild(0) throws otherwise.
    /// </summary>
    public void OneClientStart(){
        BaseStart(); // set's up the one point the OC has
        // The first child's position is the house's only stand spot.
        ClientSpot = transform.GetChild(0).position;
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
