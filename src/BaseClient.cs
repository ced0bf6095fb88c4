/*
 * Models a house that places random orders over time. BaseUpdate runs Timers each frame, and the
 * countdown ends in NewOrder. NewOrder fills itemRequested with a random item and quantity, sets
 * Ready and tints the house yellow. When a delivery clears Ready and sets Purchased, the next
 * BaseUpdate calls NewPurchase, which restores the color captured in BaseStart and starts a 10 to
 * 17 second wait. BaseStart therefore has to run before any order is placed.
 */
using UnityEngine;

public class BaseClient : MonoBehaviour
{
    public GameItem.Item itemRequested;
    public Manager Owner;
    public int quantity;
    public int maxquantity;
    public int Cash;
    public string ItemNAME;
    public float timer;
    public float patiencetimer;
    public bool Ready;
    public bool Purchased;

    Color defaultColor;
    Color readyColor;

    public int lastSupplier;

    public bool Selected;
    public void BaseStart(){
        defaultColor = GetComponent<MeshRenderer>().material.color;
        readyColor = new Color(1, 1, 0, 1);

        // The first order comes after a random 5 to 20 seconds.
        timer = Random.Range(5f, 20f);
    }

    public void NewOrder(){
        timer = 60;
        Purchased = false;
        // Random.Range with ints excludes the upper bound, so the quantity is 1 to 99. Cash is the
        // unit cost times the quantity, so 3 guns give 300.
        maxquantity = Random.Range(1, 100);
        quantity = maxquantity;
        itemRequested.ChooseItem(GameItem.RandomItem(), quantity);
        ItemNAME = itemRequested.GetItemType().ToString();
        Cash = itemRequested.GetCost();
        GetComponent<MeshRenderer>().material.color = readyColor;
        patiencetimer = 30;

        Ready = true;
    }

    public void NewPurchase(){
        timer = Random.Range(10, 18);
        GetComponent<MeshRenderer>().material.color = defaultColor;
    }

    void PatienceCheck(){
        // patiencetimer starts at 30 in NewOrder, so it is happy above 22.5, meh from 15 to 22.5
        // and angry below 15.
        if(patiencetimer < 22.5){
            if(patiencetimer < 15){ //ANGRY
                
            }
            else{//MEH

            }
        } 
        else{//HAPPY
            return;//happy gets nothing
        }
    }

    void Timers(){
        // The order countdown runs only while no order is open. NewOrder resets it to 60, so it
        // cannot fire again until a delivery clears Ready.
        if(Ready == false && timer > 0){
            timer -= Time.deltaTime;
        }

        // A timer that reaches zero places the order.
        if(timer <= 0){
            NewOrder();
        }

        if(patiencetimer > 0){
            patiencetimer -= Time.deltaTime;
        }
    }

    public void BaseUpdate()
    {
        Timers();

        if(Purchased == true){
            NewPurchase();
            Purchased = false;
        }
    }
}
