using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Lays the lobby (scene 0) and the game (scene 1) in code, doing the engine's part in place of
/// scene files. The tests lay their own scenes with the same parts.
/// </summary>
public static class Scenes
{
    public static void Register(){
        PlayerLoop.Scenes.Clear();
        PlayerLoop.Scenes.Add(Lobby);
        PlayerLoop.Scenes.Add(Game);
    }

    public static GameObject Make(string name, GameObject parent, Vector3 at, params Type[] parts){
        GameObject go = new GameObject(name, parts);
        go.transform.position = at;
        go.transform.parent = parent?.transform;
        return go;
    }

    public static T Part<T>(string name, GameObject parent) where T : Component{
        return Make(name, parent, default, typeof(T)).GetComponent<T>();
    }

    // Fills a serialized field, as the scene file would.
    public static void Link(object target, string field, object value){
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public static void Lobby(){
        NetworkManager network = Part<NetworkManager>("NetworkManager", null);
        GameObject canvas = Make("Canvas", null, default);
        network.Button_Host = Part<Button>("Host", canvas);
        network.Button_Join = Part<Button>("Join", canvas);
        network.CreateRoom = Part<Button>("Create", canvas);
        network.Button_Start = Part<Button>("Start", canvas);
        network.RoomNameField = Part<InputField>("Room name field", canvas);
        Link(network, "R_name", Part<Text>("Room name", network.RoomNameField.gameObject));
        network.ScrollRect = Part<ScrollRect>("Room list", canvas);

        RoomListing row = Part<RoomListing>("Room row", null);
        Link(row, "r_Text", Part<Text>("Row text", row.gameObject));
        RoomMenu menu = Part<RoomMenu>("RoomMenu", canvas);
        Link(menu, "r_content", Make("Content", network.ScrollRect.gameObject, default).transform);
        Link(menu, "_Room", row);
    }

    // A point on a circle round the middle of the town.
    public static Vector3 Around(float point, int points, float radius){
        double angle = point * 2 * Math.PI / points;
        return new Vector3(radius * (float)Math.Cos(angle), 0, radius * (float)Math.Sin(angle));
    }

    // The road (a loop of waypoints tagged "Paths"), the groups that Manager needs and the Manager.
    public static Manager Town(int points, float radius){
        GameObject road = Make("Road", null, default);
        road.tag = "Paths";
        for(int i = 0; i < points; i++){
            Make("Point " + i, road, Around(i, points, radius));
        }
        foreach(string group in new[]{ "Houses", "Drivers", "Attackers", "Defenders" }){
            Make(group, null, default);
        }
        return Part<Manager>("Manager", null);
    }

    public static T House<T>(string name, Vector3 at, int spots) where T : Component{
        GameObject house = Make(name, GameObject.Find("Houses"), at, typeof(T), typeof(MeshRenderer), typeof(Collider));
        house.GetComponent<Collider>().radius = 1.5f;
        for(int i = 0; i < spots; i++){
            Make("Spot " + i, house, at + new Vector3(i, 0, 1));
        }
        return house.GetComponent<T>();
    }

    // A car with its agent and body, and a trigger child holding the sensor script.
    public static T Driver<T>(string group, string name, Vector3 at, Type sensor) where T : BaseDriver{
        GameObject car = Make(name, GameObject.Find(group) ?? Make(group, null, default), at, typeof(T), typeof(NavMeshAgent), typeof(Collider));
        Collider trigger = Make("Sensor", car, at, typeof(Collider), sensor).GetComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 2;
        return car.GetComponent<T>();
    }

    public static void Game(){
        Manager manager = Town(16, 20);
        House<SafeHouse>("Safe house", default, 0);
        // Children 0 to 15 of Houses are one-clients, the rest multi-clients.
        for(int i = 1; i < 16; i++){
            House<OneClient>("House " + i, Around(i, 16, 23), 1);
        }
        House<MultiClient>("Flats", Around(0, 16, 23), 3);
        for(int i = 0; i < 3; i++){
            Driver<ResourceDriver>("Drivers", "Courier " + (i + 1), Around(i * 5, 16, 20), typeof(ClientDetection));
        }
        Driver<AttackDriver>("Attackers", "Raider", Around(8, 16, 20), typeof(ClientDetection));
        Driver<DefenseDriver>("Defenders", "Guard", Around(12, 16, 20), typeof(ClientDetection));
        Driver<TrafficDriver>("Traffic", "Car", Around(3, 16, 20), typeof(FrontTrigger));
        Driver<GoodCopDriver>("GoodCops", "Good cop", Around(6, 16, 20), typeof(ClientDetection));
        Driver<BadCopDriver>("BadCops", "Bad cop", Around(10, 16, 20), typeof(ClientDetection));

        HUDManager hud = Part<HUDManager>("HUD", null);
        hud.manager = manager;
        hud.Cash = Part<Text>("Cash", hud.gameObject);
        hud.Score = Part<Text>("Score", hud.gameObject);
        hud.Name = Part<Text>("Name", hud.gameObject);
        hud.Type = Part<Text>("Type", hud.gameObject);
        hud.Status = Part<Text>("Status", hud.gameObject);
        hud.CopsPanel = Make("Cops panel", hud.gameObject, default);
        hud.StorePanel = Make("Store panel", hud.gameObject, default);

        GameObject rig = Make("Camera rig", null, new Vector3(0, 30, -40), typeof(CharacterController), typeof(FindNPC));
        rig.GetComponent<FindNPC>().Player = manager;
        Make("Camera", rig, rig.transform.position, typeof(FindNPC)).GetComponent<FindNPC>().axes = FindNPC.RotAxis.Y;
    }
}
