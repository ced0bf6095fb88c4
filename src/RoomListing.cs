/*
 * One row of the room list. SetRoom keeps the RoomInfo that RoomMenu matches by name and shows
 * that name.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Realtime;

public class RoomListing : MonoBehaviour
{
    [SerializeField]
    Text r_Text;

    public RoomInfo Roominfo { get; private set; }

    public void SetRoom(RoomInfo R_Info)
    {
        Roominfo = R_Info;
        r_Text.text = R_Info.Name;
    }
}
