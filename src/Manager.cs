/*
 * Starts the scene's actors group by group, in a fixed order. It keeps each component in an array
 * sized by the child count and indexed by child position, then the actor's own start method sets
 * up its state. Clients and drivers read Owner.SelectedDriver in their Update, so Owner must be
 * set here first. The Manager also holds the last clicked object and the cash and score that the
 * HUD reads and writes.
 */
using UnityEngine;

/// <summary>
/// Scene bootstrap. It finds the objects under Houses, Traffic, Drivers, Attackers, Defenders,
/// GoodCops and BadCops by name, then sets Owner and calls each start method.
/// </summary>
public class Manager : MonoBehaviour
{
    public OneClient[] oClients;
    public MultiClient[] mClients;
    public ResourceDriver[] rDrivers;
    public AttackDriver[] aDrivers;
    public DefenseDriver[] dDrivers;
    public GoodCopDriver[] gcDrivers;
    public BadCopDriver[] bcDrivers;
    public TrafficDriver[] tDrivers;
    public SafeHouse safeHouse; //SafeHouse class creates the array of Items which the HUD uses to display on the UI into the Store
    /// <summary>
    /// numofClients is the 16 one-order slots plus the 12 multi slots. Each driver count matches
    /// its group's child count.
    /// </summary>
    int numofRD, numofAD, numofDD, numofClients;

    /// <summary>
    /// Holds whatever driver or client was clicked last. Each clickable class compares itself
    /// against it every frame to clear its own Selected flag.
    /// </summary>
    public GameObject SelectedDriver;

    /// <summary>
    /// The HUD overwrites ManagerScore each frame with the sum of resource driver deliveries. It
    /// adds a driver's Cash to ManagerCash when collecting.
    /// </summary>
    public int ManagerCash, ManagerScore;

    // Start is called before the first frame update
    void Start()
    {
        // A child of Houses at index below 16 fills oClients at that index. Index 16 or above
        // fills mClients at the index minus 16, so child 20 goes to mClients[4], and a 29th child
        // would index past mClients.
        oClients = new OneClient[16];
        mClients = new MultiClient[12];
        numofClients = 28;

        // GameObject.Find finds only active objects. Without an active Houses object, this first
        // access throws.
        for(int i = 0; i < GameObject.Find("Houses").transform.childCount; i++){
            // The SafeHouse check is separate from the client checks. A SafeHouse child still
            // takes up an index and leaves that client slot null.
            if(GameObject.Find("Houses").transform.GetChild(i).GetComponent<SafeHouse>()){
                safeHouse = GameObject.Find("Houses").transform.GetChild(i).GetComponent<SafeHouse>();
                safeHouse.Owner = this;
                safeHouse.SafeHouseStart();
            }

            if(i < oClients.Length){ // If it is one of the 16 one clients
                if(GameObject.Find("Houses").transform.GetChild(i).GetComponent<OneClient>()){
                    oClients[i] = GameObject.Find("Houses").transform.GetChild(i).GetComponent<OneClient>();
                    oClients[i].Owner = this;
                    oClients[i].OneClientStart();
                }
            }
            else{ //the rest are multi clients
                if(GameObject.Find("Houses").transform.GetChild(i).GetComponent<MultiClient>()){
                    mClients[i-oClients.Length] = GameObject.Find("Houses").transform.GetChild(i).GetComponent<MultiClient>();
                    mClients[i-oClients.Length].Owner = this;
                    mClients[i-oClients.Length].MultiClientStart();
                }
            }
        }

        // Traffic is optional, as are the cops at the end. The other groups below are required.
        if(GameObject.Find("Traffic")){
            // A child without the expected component leaves a null slot rather than shifting the
            // later ones.
            tDrivers = new TrafficDriver[GameObject.Find("Traffic").transform.childCount];
            for(int i = 0; i < GameObject.Find("Traffic").transform.childCount; i++){
                if(GameObject.Find("Traffic").transform.GetChild(i).GetComponent<TrafficDriver>()){
                    tDrivers[i] = GameObject.Find("Traffic").transform.GetChild(i).GetComponent<TrafficDriver>();
                    tDrivers[i].Owner = this;
                    tDrivers[i].TrafficStart();
                }
            }
        }

        

        //Resource Drivers
        rDrivers = new ResourceDriver[GameObject.Find("Drivers").transform.childCount];
        // Unlike Traffic and the cops, Drivers, Attackers and Defenders are read without a null
        // check. A missing group throws here and stops the starts that follow.
        numofRD = GameObject.Find("Drivers").transform.childCount;
        for(int i = 0; i < GameObject.Find("Drivers").transform.childCount; i++){
            if(GameObject.Find("Drivers").transform.GetChild(i).GetComponent<ResourceDriver>()){
                rDrivers[i] = GameObject.Find("Drivers").transform.GetChild(i).GetComponent<ResourceDriver>();
                rDrivers[i].Owner = this;
                rDrivers[i].ResourceStart();
            }
        }

        //Attack Drivers
        aDrivers = new AttackDriver[GameObject.Find("Attackers").transform.childCount];
        numofAD = GameObject.Find("Attackers").transform.childCount;
        for(int i = 0; i < GameObject.Find("Attackers").transform.childCount; i++){
            if(GameObject.Find("Attackers").transform.GetChild(i).GetComponent<AttackDriver>()){
                aDrivers[i] = GameObject.Find("Attackers").transform.GetChild(i).GetComponent<AttackDriver>();
                aDrivers[i].Owner = this;
                aDrivers[i].AttackStart();
            }
        }
        //Defense Drivers
        dDrivers = new DefenseDriver[GameObject.Find("Defenders").transform.childCount];
        numofDD = GameObject.Find("Defenders").transform.childCount;
        for(int i = 0; i < GameObject.Find("Defenders").transform.childCount; i++){
            if(GameObject.Find("Defenders").transform.GetChild(i).GetComponent<DefenseDriver>()){
                dDrivers[i] = GameObject.Find("Defenders").transform.GetChild(i).GetComponent<DefenseDriver>();
                dDrivers[i].Owner = this;
                dDrivers[i].DefenseStart();
            }   
        }

        //Cops
        if(GameObject.Find("GoodCops")){
            // The cop groups start only when their parent exists. Otherwise this method leaves
            // gcDrivers and bcDrivers as they were.
            gcDrivers = new GoodCopDriver[GameObject.Find("GoodCops").transform.childCount];
            for(int i = 0; i < GameObject.Find("GoodCops").transform.childCount; i++){
                if(GameObject.Find("GoodCops").transform.GetChild(i).GetComponent<GoodCopDriver>()){
                    gcDrivers[i] = GameObject.Find("GoodCops").transform.GetChild(i).GetComponent<GoodCopDriver>();
                    gcDrivers[i].Owner = this;
                    gcDrivers[i].GoodCopStart();
                }
            }
        }
        if(GameObject.Find("BadCops")){
            bcDrivers = new BadCopDriver[GameObject.Find("BadCops").transform.childCount];
            for(int i = 0; i < GameObject.Find("BadCops").transform.childCount; i++){
                if(GameObject.Find("BadCops").transform.GetChild(i).GetComponent<BadCopDriver>()){
                    bcDrivers[i] = GameObject.Find("BadCops").transform.GetChild(i).GetComponent<BadCopDriver>();
                    bcDrivers[i].Owner = this;
                    bcDrivers[i].BadCopStart();
                }
            }
        }

       
    }

    void OnlyOneSelected(){

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
