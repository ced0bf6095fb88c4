// Stand-in for the Photon PUN client and its cloud: one client's state and an in-process room table
// that answers with the callbacks. It is not Photon: it holds only what the scripts in src/ call,
// and what the start and the tests need to act as the other side.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Realtime
{
    public class RoomInfo
    {
        public string Name;
        public int MaxPlayers, PlayerCount;
        public bool RemovedFromList;
    }

    public class Room : RoomInfo
    {
    }

    public class RoomOptions
    {
        public int MaxPlayers;
    }

    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();
    }

    public enum DisconnectCause
    {
        None,
        ServerTimeout,
    }
}

namespace Photon.Pun
{
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster(){}
        public virtual void OnDisconnected(DisconnectCause cause){}
        public virtual void OnCreatedRoom(){}
        public virtual void OnJoinedRoom(){}
        public virtual void OnJoinRoomFailed(short returnCode, string message){}
        public virtual void OnJoinRandomFailed(short returnCode, string message){}
        public virtual void OnCreateRoomFailed(short returnCode, string message){}
        public virtual void OnRoomListUpdate(List<RoomInfo> roomList){}
    }

    public static class PhotonNetwork
    {
        public const short NoSuchRoom = 1, RoomFull = 2, RoomNameTaken = 3;
        public static bool OfflineMode, AutomaticallySyncScene;
        public static string NickName, GameVersion;
        public static bool IsConnected { get; private set; }
        public static bool IsMasterClient { get; private set; }
        public static Room CurrentRoom { get; private set; }
        static bool inLobby;
        static readonly List<Room> rooms = new List<Room>();

        public static void ConnectUsingSettings(){
            IsConnected = true;
            Call(c => c.OnConnectedToMaster());
        }

        public static void JoinLobby(){
            inLobby = true;
            Call(c => c.OnRoomListUpdate(rooms.Select(r => Info(r, false)).ToList()));
        }

        public static void JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers){
            if(rooms.Any(r => r.Name == roomName)){
                JoinRoom(roomName);
            } else{
                CreateRoom(roomName, roomOptions, typedLobby);
            }
        }

        public static void JoinRoom(string roomName){
            Room room = rooms.Find(r => r.Name == roomName);
            if(room == null){
                Call(c => c.OnJoinRoomFailed(NoSuchRoom, "No room named " + roomName));
            } else if(room.PlayerCount >= room.MaxPlayers){
                Call(c => c.OnJoinRoomFailed(RoomFull, roomName + " is full"));
            } else{
                Enter(room, false);
            }
        }

        // A null name gets one picked by the server.
        public static void CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby){
            roomName = roomName ?? Guid.NewGuid().ToString();
            if(rooms.Any(r => r.Name == roomName)){
                Call(c => c.OnCreateRoomFailed(RoomNameTaken, "A room named " + roomName + " exists"));
                return;
            }
            Room room = new Room{ Name = roomName, MaxPlayers = roomOptions.MaxPlayers };
            rooms.Add(room);
            Enter(room, true);
        }

        public static void LoadLevel(int levelNumber){
            PlayerLoop.LoadScene(levelNumber);
        }

        // What the other side does, said by the start or a test acting as that side.
        public static void OtherOpens(string roomName, int maxPlayers){
            Room room = new Room{ Name = roomName, MaxPlayers = maxPlayers, PlayerCount = 1 };
            rooms.Add(room);
            Changed(room, false);
        }

        public static void OtherCloses(string roomName){
            Room room = rooms.Find(r => r.Name == roomName);
            rooms.Remove(room);
            Changed(room, true);
        }

        public static void Drop(DisconnectCause cause){
            IsConnected = inLobby = false;
            CurrentRoom = null;
            Call(c => c.OnDisconnected(cause));
        }

        // A new client and an empty server.
        public static void Reset(){
            IsConnected = inLobby = IsMasterClient = false;
            CurrentRoom = null;
            rooms.Clear();
        }

        static void Enter(Room room, bool created){
            room.PlayerCount++;
            CurrentRoom = room;
            IsMasterClient = created;
            if(created){
                Call(c => c.OnCreatedRoom());
            }
            Call(c => c.OnJoinedRoom());
            Changed(room, false);
        }

        static void Changed(Room room, bool removed){
            if(inLobby){
                Call(c => c.OnRoomListUpdate(new List<RoomInfo>{ Info(room, removed) }));
            }
        }

        static RoomInfo Info(Room room, bool removed){
            return new RoomInfo{ Name = room.Name, MaxPlayers = room.MaxPlayers, PlayerCount = room.PlayerCount, RemovedFromList = removed };
        }

        // Callbacks go, as they happen, to each callback script in the loaded scene.
        static void Call(Action<MonoBehaviourPunCallbacks> callback){
            foreach(MonoBehaviourPunCallbacks c in PlayerLoop.FindAll<MonoBehaviourPunCallbacks>()){
                callback(c);
            }
        }
    }
}
