using System;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

// The start. It does the engine's part: lays the scenes, clicks through the lobby, plays the game
// and prints what the scripts show. Photon's other side is acted by the calls on PhotonNetwork.
const float Step = 0.1f;
Scenes.Register();
PlayerLoop.LoadScene(0);
NetworkManager lobby = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
Text roomName = GameObject.Find("Room name").GetComponent<Text>();
Transform rows = GameObject.Find("Content").transform;

void Show(){
    PlayerLoop.Frame(Step);
    Component[] controls = { lobby.Button_Host, lobby.Button_Join, lobby.ScrollRect, lobby.CreateRoom, lobby.RoomNameField, lobby.Button_Start };
    Console.WriteLine("Lobby shows: " + string.Join(", ", controls.Where(c => c.gameObject.activeInHierarchy).Select(c => c.name)));
    for(int i = 0; i < rows.childCount; i++){
        Console.WriteLine("  room row: " + rows.GetChild(i).GetChild(0).GetComponent<Text>().text);
    }
}

void Click(Component button, Action onClick){
    Console.WriteLine("> click " + button.name);
    if(button.gameObject.activeInHierarchy){
        onClick();
    }
}

Show();
Click(lobby.Button_Host, lobby.OnHost);
PhotonNetwork.OtherOpens("Other player's room", 2);
Show();
roomName.text = "Nowhere";
Click(lobby.Button_Join, lobby.OnClickJoin);
Show();
roomName.text = args.Length > 0 ? args[0] : "Delivery room";
Click(lobby.CreateRoom, lobby.OC_Create);
Show();
Click(lobby.Button_Start, lobby.OC_StartGame);

HUDManager hud = GameObject.Find("HUD").GetComponent<HUDManager>();
void HUD(int frame){
    Console.WriteLine($"[{frame * Step:0}s] Cash {hud.Cash.text} | Score {hud.Score.text} | {hud.Name.text} {hud.Type.text} {hud.Status.text}");
}

// Three minutes: the camera turns and moves for the first second, a courier is clicked after two.
for(int frame = 1; frame <= 1800; frame++){
    Input.axes["Mouse X"] = Input.axes["Vertical"] = frame <= 10 ? 1 : 0;
    if(frame == 1200){
        PlayerLoop.Pointer = GameObject.Find("Courier 1");
        Input.buttonsDown.Add(0);
    }
    PlayerLoop.Frame(Step);
    PlayerLoop.Pointer = null;
    if(frame % 300 == 0){
        HUD(frame);
    }
}
Vector3 camera = GameObject.Find("Camera rig").transform.position;
Console.WriteLine($"Camera rig at ({camera.x:0.0}, {camera.y:0.0}, {camera.z:0.0})");
Console.WriteLine("> click Collect");
hud.CollectButton();
PlayerLoop.Frame(Step);
HUD(1801);
