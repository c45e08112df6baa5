/*
 * Moves the main camera's Flying_Camera mount between preset targets. prev and next step through
 * targetCam by a shared index, while croco_p and croco mount the camera on the objects tagged "1"
 * and "2".
 */
using UnityEngine;

public class croco1 : MonoBehaviour {
    int count;
    public Transform[] targetCam;
    public void prev()
    {
        if(count>0)
        {
            count--;
            Camera.main.GetComponent<Flying_Camera>().setMount(targetCam[count]);
        }
    }


    public void next()
    {
       
        // The index is capped at 2, so next reaches only the first three targetCam entries.
        if(count <2)
        {
            Debug.Log("strating" + count);
            count++;
            Camera.main.GetComponent<Flying_Camera>().setMount(targetCam[count]);
        }

    }
    public void croco_p()
    {
        GameObject croco_o = GameObject.FindGameObjectWithTag("1");
        Camera.main.GetComponent<Flying_Camera>().setMount(croco_o.transform);
    }

    public void croco()
    {
        GameObject croco_o = GameObject.FindGameObjectWithTag("2");
        Camera.main.GetComponent<Flying_Camera>().setMount(croco_o.transform);
    }



}
