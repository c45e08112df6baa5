using UnityEngine;

public class GamePlay : MonoBehaviour {

    // LionControll reads this; input and movement wait until it is true.
    public static bool GameStart;
    public GameObject PlayerVehicle;
    public GameObject[] parkingArea;

    void Start () {
        GameStart = true;
    }
}
