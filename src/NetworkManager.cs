/*
 * Runs the Photon lobby screen. Host connects with the project settings; OnConnectedToMaster then
 * joins the lobby, after which the join, create, room list, name field and start controls appear.
 * TriesToHost and TriesToJoin mark a request in flight. Update shows or hides each control from
 * them and the connection state every frame, and the callbacks clear them. Start loads scene 1
 * through PhotonNetwork so room members can follow.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.UI;

public class NetworkManager : MonoBehaviourPunCallbacks 
{
    [SerializeField]
    Text R_name;
    public Button Button_Join, Button_Host, Button_Start;
    public ScrollRect ScrollRect;
    public InputField RoomNameField;
    public Button CreateRoom;
    public bool TriesToJoin,TriesToHost;
    
    // Start is called before the first frame update
    void Start()
    {
        TriesToJoin = false;
        TriesToHost = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Host shows only while disconnected and not connecting. The other controls need a
        // connection and no pending host or join.
        Button_Host.gameObject.SetActive(!PhotonNetwork.IsConnected && !TriesToHost);
        Button_Join.gameObject.SetActive(PhotonNetwork.IsConnected && !TriesToHost && !TriesToJoin);
        ScrollRect.gameObject.SetActive(PhotonNetwork.IsConnected && !TriesToJoin && !TriesToHost);
        CreateRoom.gameObject.SetActive(PhotonNetwork.IsConnected && !TriesToJoin && !TriesToHost);
        RoomNameField.gameObject.SetActive(PhotonNetwork.IsConnected && !TriesToJoin && !TriesToHost);
        Button_Start.gameObject.SetActive(PhotonNetwork.IsConnected && !TriesToJoin && !TriesToHost);
    }

    public void OnHost()
    {
        Debug.Log("click");
        PhotonNetwork.OfflineMode = false;
        PhotonNetwork.NickName = "PlayerName";
        // With this on, other room members load whatever level the master client loads through
        // LoadLevel.
        PhotonNetwork.AutomaticallySyncScene = true;
        // Clients on different GameVersion values are kept apart by Photon.
        PhotonNetwork.GameVersion = "v1.0";
        TriesToHost = true;
        PhotonNetwork.ConnectUsingSettings();
    }
    
    public void OC_Create()
    {
        if(!PhotonNetwork.IsConnected)
            return;
        RoomOptions _options = new RoomOptions();
        _options.MaxPlayers = 2;

        // JoinOrCreateRoom joins the named room if it exists and otherwise creates it for two
        // players, so two players entering the same name meet.
        PhotonNetwork.JoinOrCreateRoom(R_name.text, _options, TypedLobby.Default, null);
        
    }

    public void OC_StartGame()
    {
        // Build index 1 is loaded. Only a load by the master client is synced to the others.
        PhotonNetwork.LoadLevel(1);
    }

        public override void OnCreatedRoom()
    {
        Debug.Log("Created " + R_name.text, this);

        base.OnCreatedRoom();
    }

    public override void OnDisconnected(DisconnectCause cause)
    {
        base.OnDisconnected(cause);
        // Both flags are cleared, so Update shows the host button again.
        TriesToHost = false;
        TriesToJoin = false;
        Debug.Log(cause);
    }

    public override void OnConnectedToMaster()
    {
        base.OnConnectedToMaster();
        // Joining the lobby is what makes OnRoomListUpdate deliver rooms to RoomMenu.
        TriesToHost = false;
        Debug.Log("Connected");
        PhotonNetwork.JoinLobby();
    }

    
    public void OnClickJoin()
    {
        if(!PhotonNetwork.IsConnected)
            return;
        // TriesToJoin is cleared in OnJoinedRoom, OnJoinRoomFailed, OnDisconnected or OnCreateRoomFailed.
        TriesToJoin = true;
        // A name that matches no room ends in OnJoinRoomFailed, which clears the flag.
        PhotonNetwork.JoinRoom(R_name.text);
    }

    public override void OnJoinedRoom()
    {
        base.OnJoinedRoom();
        TriesToJoin = false;
        Debug.Log("Master " + PhotonNetwork.IsMasterClient 
        + " | Players In Room: " + PhotonNetwork.CurrentRoom.PlayerCount
        + "RoomName " + PhotonNetwork.CurrentRoom.Name);
    }

    public override void OnJoinRoomFailed(short returnCode, string message)
    {
        Debug.Log("failed to join " + R_name.text);
        TriesToJoin = false;
    }

    /// <summary>
    /// Fires only after a random join. A null name lets the server pick one for a new two-player
    /// room.
    /// </summary>
    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        base.OnJoinRandomFailed(returnCode, message);
        PhotonNetwork.CreateRoom(null, new RoomOptions {MaxPlayers = 2}, null);
    }

     /// <summary>
     /// Clears TriesToJoin so the room controls reappear.
     /// </summary>
     public override void OnCreateRoomFailed(short returnCode, string message)
     {
         base.OnCreateRoomFailed(returnCode, message);
        Debug.Log(message);
         Debug.Log("FAILED TO CREATE ROOM" + message, this);
         TriesToJoin = false;
     }
}
