/*
 * Logs trigger contacts and, when a player or traffic vehicle leaves the trigger, schedules Delay
 * two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrafficController : MonoBehaviour
{
    private SoundController soundController;

    void Start()
    {
        soundController = FindObjectOfType<SoundController>();
    }
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
        {
            print(" Traffic enter Collider with  Player");
        }
        // Runs for every trigger, tagged or not.
        print(" Traffic enter Collider with ....");
    }

    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("TrafficVehicle"))
        {
            print(" Traffic exit collision with Player");
            // Invoke finds the method by its name, so this string must match Delay.
            Invoke("Delay", 2);
        }
    }

    void Delay()
    {
        
    }
}
