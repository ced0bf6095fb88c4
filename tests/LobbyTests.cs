using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : Play
{
    readonly NetworkManager network;
    readonly Text roomName;
    readonly Transform rows;

    public LobbyTests(){
        PlayerLoop.LoadScene(0);
        network = Find<NetworkManager>("NetworkManager");
        roomName = Find<Text>("Room name");
        rows = GameObject.Find("Content").transform;
        Frames(1);
    }

    string[] Shown(){
        Frames(1);
        Component[] controls = { network.Button_Host, network.Button_Join, network.ScrollRect, network.CreateRoom, network.RoomNameField, network.Button_Start };
        // The six controls are listed in a fixed order, so each assertion also checks their order.
        return controls.Where(c => c.gameObject.activeInHierarchy).Select(c => c.name).ToArray();
    }

    string[] Rows(){
        // Each row's first child carries the room name's Text, read in child order.
        return Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).GetChild(0).GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void Controls_follow_the_connection(){
        Assert.Equal(new[]{ "Host" }, Shown());
        network.OnHost();
        Assert.Equal(new[]{ "Join", "Room list", "Create", "Room name field", "Start" }, Shown());
        // While a join is pending every control is hidden, including Host.
        network.TriesToJoin = true;
        Assert.Empty(Shown());
    }

    [Fact]
    public void Host_connects_and_joins_the_lobby_and_a_drop_clears_both_flags(){
        network.OnHost();
        // TriesToHost is expected to be false again by the time OnHost returns.
        Assert.Equal(("PlayerName", "v1.0", true, false), (PhotonNetwork.NickName, PhotonNetwork.GameVersion, PhotonNetwork.AutomaticallySyncScene, network.TriesToHost));
        // OtherOpens stands for another player opening a two-player room, which must appear as a
        // row.
        PhotonNetwork.OtherOpens("Theirs", 2);
        Assert.Equal(new[]{ "Theirs" }, Rows());

        network.TriesToHost = network.TriesToJoin = true;
        // A server timeout clears both flags, logs the cause's name and goes back to showing Host
        // alone.
        PhotonNetwork.Drop(DisconnectCause.ServerTimeout);
        Assert.False(network.TriesToHost || network.TriesToJoin);
        Assert.Contains("ServerTimeout", log.ToString());
        Assert.Equal(new[]{ "Host" }, Shown());
    }

    [Fact]
    public void Create_enters_the_named_room_only_when_connected(){
        roomName.text = "Alpha";
        network.OC_Create();
        // Before connecting, creating a room leaves the client outside any room.
        Assert.Null(PhotonNetwork.CurrentRoom);

        network.OnHost();
        network.OC_Create();
        Assert.Contains("Created Alpha", log.ToString());
        // The log text is expected run together exactly like this.
        Assert.Contains("Master True | Players In Room: 1RoomName Alpha", log.ToString());
        Assert.Equal(2, PhotonNetwork.CurrentRoom.MaxPlayers);
    }

    [Fact]
    public void Join_enters_an_open_room_and_a_failed_join_brings_the_controls_back(){
        PhotonNetwork.OtherOpens("Theirs", 2);
        roomName.text = "Theirs";
        network.OnClickJoin();
        // Joining before connecting does nothing.
        Assert.Null(PhotonNetwork.CurrentRoom);

        network.OnHost();
        roomName.text = "Nowhere";
        network.OnClickJoin();
        // A join to an unknown room logs the failure and brings Join and Create back.
        Assert.Contains("failed to join Nowhere", log.ToString());
        Assert.Contains("Join", Shown());
        Assert.Contains("Create", Shown());

        roomName.text = "Theirs";
        network.OnClickJoin();
        // Joining Theirs makes two players, the opener and this client, and this client is not
        // master.
        Assert.Equal(("Theirs", 2, false), (PhotonNetwork.CurrentRoom.Name, PhotonNetwork.CurrentRoom.PlayerCount, PhotonNetwork.IsMasterClient));
    }

    [Fact]
    public void Room_list_adds_updates_and_drops_rows(){
        network.OnHost();
        PhotonNetwork.OtherOpens("A", 2);
        PhotonNetwork.OtherOpens("B", 2);
        Assert.Equal(new[]{ "A", "B" }, Rows());

        roomName.text = "A";
        network.OnClickJoin();
        // The existing row for A is updated in place to the new count of 2.
        Assert.Equal(2, rows.GetChild(0).GetComponent<RoomListing>().Roominfo.PlayerCount);

        PhotonNetwork.OtherCloses("B");
        Assert.Equal(new[]{ "A" }, Rows());
    }

    [Fact]
    public void Fallbacks_create_a_picked_room_or_give_up_joining(){
        network.OnHost();
        // A join-random failure with NoSuchRoom makes the client create a room under some name,
        // with two seats.
        network.OnJoinRandomFailed(PhotonNetwork.NoSuchRoom, "no room");
        Assert.NotNull(PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(2, PhotonNetwork.CurrentRoom.MaxPlayers);

        network.TriesToJoin = true;
        // Creating a room under a name already taken fails; the handler clears TriesToJoin and
        // logs the message.
        PhotonNetwork.CreateRoom(PhotonNetwork.CurrentRoom.Name, new RoomOptions(), null);
        Assert.False(network.TriesToJoin);
        Assert.Contains("FAILED TO CREATE ROOMA room named", log.ToString());
    }

    [Fact]
    public void Start_loads_the_game_scene(){
        network.OnHost();
        roomName.text = "Alpha";
        network.OC_Create();
        network.OC_StartGame();
        // Unity's Object to bool conversion is false once destroyed, so loading the game scene
        // destroys the NetworkManager.
        Assert.False(network);
        Assert.NotNull(GameObject.Find("Manager"));
    }
}
