using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Heads-up display. It refreshes cash, score and the selected driver's details every frame.
/// </summary>
public class HUDManager : MonoBehaviour
{
    public Manager manager;

    public Text Cash;
    public Text Score;
    public Text Name;
    public Text Type;
    public Text Status;

    public GameObject CopsPanel;
    public GameObject StorePanel;

    // Start is called before the first frame update
    void Start()
    {
        // Both panels start hidden; the toggle methods below open them.
        CopsPanel.SetActive(false); //starts as inactive, becomes active when clicked -- leave these here
        StorePanel.SetActive(false);
    }

    int CollectiveDeliveries(){
        int d = 0;
        for(int i = 0; i < manager.rDrivers.Length; i++){
            // This throws if a Drivers child lacked a ResourceDriver, leaving a null entry.
            d += manager.rDrivers[i].Deliveries;
        }
        return d;
    }

    // Update is called once per frame
    void Update()
    {
        Cash.text = manager.ManagerCash.ToString();
        // Score is recomputed from deliveries every frame, which also overwrites ManagerScore.
        Score.text = ScoreUpdate().ToString();
        if(manager.SelectedDriver != null){ //if it isnt null
            // Selected houses have no BaseDriver, so their details are not shown.
            if(manager.SelectedDriver.GetComponent<BaseDriver>()){ //if we found the base driver
                Name.text = manager.SelectedDriver.GetComponent<BaseDriver>().Name; //this section is testing
                Type.text = manager.SelectedDriver.GetComponent<BaseDriver>().type.ToString();
                Status.text = manager.SelectedDriver.GetComponent<BaseDriver>().GetStatus();
            }
            else if(manager.SelectedDriver.GetComponent<OneClient>()){ //forget this
            }
            else if(manager.SelectedDriver.GetComponent<MultiClient>()){ //nah this too
            }
        }
    }

    public void CollectButton(){
        if(manager.SelectedDriver
        && manager.SelectedDriver.GetComponent<BaseDriver>()){
            // Moves the driver's cash into the shared total. Zeroing it afterwards stops it being
            // counted twice.
            manager.ManagerCash = manager.ManagerCash + manager.SelectedDriver.GetComponent<BaseDriver>().Cash;
            manager.SelectedDriver.GetComponent<BaseDriver>().Cash = 0; //changing the drivers cash back to nothing
        }
    }

    int ScoreUpdate(){
        int d = 0;
        for(int i = 0; i < manager.rDrivers.Length; i++){
           d += manager.rDrivers[i].Deliveries;
        }

        // Score always equals the total number of deliveries.
        manager.ManagerScore = d;
        return manager.ManagerScore;
    }

    public void ActivateCopPanel(){
        if(CopsPanel.activeInHierarchy){
            CopsPanel.SetActive(false);
        } else{
            CopsPanel.SetActive(true);
        }
    }

    public void ActivateStorePanel(){
        if(StorePanel.activeInHierarchy){
            StorePanel.SetActive(false);
        } else{
            StorePanel.SetActive(true);
        }
    }
}
