using System;
using System.IO;
using Photon.Pun;
using UnityEngine;
using Xunit;

// The engine and Photon stand-ins are static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with a new client, an empty server and the scene it lays; Debug.Log goes to log.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();

    protected Play(){
        Console.SetOut(log);
        PhotonNetwork.Reset();
        Input.axes.Clear();
        Scenes.Register();
    }

    protected static void Lay(Action scene){
        PlayerLoop.Scenes.Add(scene);
        PlayerLoop.LoadScene(PlayerLoop.Scenes.Count - 1);
    }

    protected static void Frames(int count, float deltaTime = 0.25f){
        for(int i = 0; i < count; i++){
            PlayerLoop.Frame(deltaTime);
        }
    }

    // A left click on the object: one frame with it under the pointer.
    protected static void Click(GameObject target){
        PlayerLoop.Pointer = target;
        Input.buttonsDown.Add(0);
        Frames(1);
        PlayerLoop.Pointer = null;
    }

    protected static T Find<T>(string name){
        return GameObject.Find(name).GetComponent<T>();
    }
}
