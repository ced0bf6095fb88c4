/*
 * Item catalog. Items lists the goods with COUNT last, RandomItem draws one at random, and the
 * Item struct holds a type with the total cost and weight for a quantity.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
    public enum Items
    {
        SWORDS,
        GUNS,
        TREES,
        SNOW,
        COOKIES,
        CANDY,
        FALSEPAPER,
        /// <summary>
        /// COUNT is not an item; its value equals the number of entries before it.
        /// </summary>
        COUNT
    }

    /// <summary>
    /// Item is a struct, so ChooseItem must be called on the stored field or array slot itself for
    /// the change to stay.
    /// </summary>
    public struct Item{
        int cost;
        Items type;
        float weight;

        public void ChooseItem(Items i, int q){
            type = i;

            // Cost and weight are per-unit rates times q, so 3 SWORDS cost 210 and weigh 150.
            // COUNT matches no case and leaves both unchanged.
            switch(i){
                case Items.SWORDS:
                cost = 70 * q;
                weight = 50 * q;
                break;
                case Items.GUNS:
                cost = 100 * q;
                weight = 20 * q;
                break;
                case Items.TREES:
                cost = 30 * q;
                weight = 1 * q;
                break;
                case Items.SNOW:
                cost = 120 * q;
                weight = 0.1f * q;
                break;
                case Items.COOKIES:
                cost = 20 * q;
                weight = 2 * q;
                break;
                case Items.FALSEPAPER:
                cost = 40 * q; 
                weight = 0.01f * q;
                break;
                case Items.CANDY:
                cost = 5 * q;
                weight = 0.1f * q;
                break;
            }
        }

        public int GetCost(){
            return cost;
        }

        public float GetWeight(){
            return weight;
        }

        public Items GetItemType(){
            return type;
        }
    }

    public static Items RandomItem(){
        // Ints exclude the upper bound, so COUNT itself is never returned.
        return (Items)Random.Range(0, (int)Items.COUNT);
    }
   
}
