/*
 * Turns the controller object on once a collider has stayed inside this trigger for a second, and
 * turns it off again when the collider leaves.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class LoopRingCollision : MonoBehaviour
{
    public GameObject controller;
    public bool check;
    virtual   public void Start()
    {
        check = false;
    }
    virtual  public void OnTriggerStay(Collider collisionInfo)
    {
        // The check flag schedules the invoke once per stay, because OnTriggerStay fires every
        // physics step.
        if (!check)
        {
            Invoke("CameraEnable", 1.0f);
            check = true;
        }
    }
    virtual   public void OnTriggerExit(Collider collisionInfo)
    {
        // Cancelling first stops a pending CameraEnable from reactivating the controller after the
        // exit.
        CancelInvoke("CameraEnable");
        controller.SetActive(false);
        check = false;
    }
    virtual   public void CameraEnable()
    {
        if (!controller.activeSelf)
            controller.SetActive(true);
    }
    virtual   public void Main()
    {
    }
}
