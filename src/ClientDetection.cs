/*
 * Completes a sale when a ResourceDriver's trigger touches a client with an open order. The sale
 * is recorded on the driver, the client's Cash is added to it, and Arrived starts its transaction
 * stop.
 */
using UnityEngine;

public class ClientDetection : MonoBehaviour
{
    BaseClient client;
    BaseDriver ME;
    // Start is called before the first frame update
    void Start()
    {
        ME = GetComponentInParent<BaseDriver>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(GetComponentInParent<ResourceDriver>() && other.GetComponentInParent<BaseClient>()){
            client = other.GetComponentInParent<BaseClient>();

            // Ready is cleared first, so the same client is ignored until it orders again.
            if(client.Ready == true){
                client.Ready = false;
                GetComponentInParent<ResourceDriver>().clients.Add(client);
                GetComponentInParent<ResourceDriver>().Deliveries++;
                ME.Arrived = true;
                ME.Cash = ME.Cash + client.Cash;
                client.Purchased = true;
            }
        }

        
    }

    private void OnTriggerStay(Collider other) {
    }

    private void OnTriggerExit(Collider other) {
    }
}
