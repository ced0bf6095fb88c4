/*
 * Holds a serialized room-name text field and has no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Realtime;
using Photon.Pun;

public class CreateRoom : MonoBehaviour
{
    [SerializeField]
    Text R_Name;
}
