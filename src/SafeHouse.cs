using Photon.Pun;
using UnityEngine;

//* * * * * *
//
//We will create the Store Items from this storage and distribute the items from here
//
//
//* * * * * *
public class SafeHouse : MonoBehaviour
{
    public GameItem.Item[] Items;
    public Manager Owner;

    public int candyQuantity, falsepaperQuantity, treesQuantity, snowQuantity, swordsQuantity, cookiesQuantity, gunsQuantity;

    public string[] ItemNames; //will hold a string array of the item enum names

    public void SafeHouseStart(){

        // There is one slot per real item, as many as COUNT counts in GameItem.Items.
        Items = new GameItem.Item[(int)GameItem.Items.COUNT];
        ItemNames = new string[Items.Length];

        candyQuantity = falsepaperQuantity = treesQuantity = snowQuantity = swordsQuantity = cookiesQuantity = gunsQuantity = 99;
        //THESE ARE DEFAULT AMOUNTS -- if we want them to have more or less, change here
        //it definitly won't be more than 99

        Items[0].ChooseItem(GameItem.Items.CANDY, candyQuantity);
        // Slot order is fixed here and differs from the enum order.
        Items[1].ChooseItem(GameItem.Items.FALSEPAPER, falsepaperQuantity);
        Items[2].ChooseItem(GameItem.Items.TREES, treesQuantity);
        Items[3].ChooseItem(GameItem.Items.SNOW, snowQuantity);
        Items[4].ChooseItem(GameItem.Items.SWORDS, swordsQuantity);
        Items[5].ChooseItem(GameItem.Items.COOKIES, cookiesQuantity);
        Items[6].ChooseItem(GameItem.Items.GUNS, gunsQuantity);

        // Names follow slot order for the store UI.
        for(int i = 0; i < Items.Length; i++){
            ItemNames[i] = Items[i].GetItemType().ToString();
        }
    }

    void Update()
    {

    }

    }
