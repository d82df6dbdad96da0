// Stand-in for the bus's vehicle controller on the bus prefabs: it receives ControllerScript's
// ToggleGear and switches between forward and reverse. Not the controller; see README.md.
using System;
using UnityEngine;

public class VehicleController : MonoBehaviour
{
    bool reverse;

    void ToggleGear()
    {
        reverse = !reverse;
        Console.WriteLine("gear: " + (reverse ? "reverse" : "forward"));
    }
}
