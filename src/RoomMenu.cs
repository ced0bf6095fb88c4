/*
 * Keeps the on-screen room list in step with Photon. Each entry in an update is matched to an
 * existing row by name, then removed, refreshed, or added as a new row under r_content.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class RoomMenu : MonoBehaviourPunCallbacks
{
    [SerializeField]
    Transform r_content;
    [SerializeField]
    RoomListing _Room;

    List<RoomListing> _Roomlist = new List<RoomListing>();

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        foreach(RoomInfo rInfo in roomList)
        {
            // Rows are matched by room name; -1 means no row exists yet.
            int index = _Roomlist.FindIndex(x => x.Roominfo.Name == rInfo.Name);
            // A removed room with no row is ignored.
            if(rInfo.RemovedFromList)
            {
                if(index != -1)
                {
                    Destroy(_Roomlist[index].gameObject);
                    _Roomlist.RemoveAt(index);
                }
            }
            else if(index != -1)
            {
                _Roomlist[index].SetRoom(rInfo);
            }
            else
            {
                RoomListing listing = Instantiate(_Room, r_content);
                if(listing != null)
                {
                    listing.SetRoom(rInfo);
                    _Roomlist.Add(listing);
                }
            }
        }
    }
}
