/*
 * Aims an arrow object at a series of objects tagged GreenPointer, one at a time. The targets are
 * collected once at start. Each time this object's trigger touches one, it is destroyed and the
 * arrow moves on to the next.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArrowPointer : MonoBehaviour {

    List<GameObject> ArrowtargetList;
    LevelManager levelManager;
    int localCounter;
    public GameObject arrowPointer;
    // Use this for initialization
    void Start () {
        levelManager = FindObjectOfType<LevelManager>();
        arrowPointer = GameObject.FindGameObjectWithTag("Arrow");
        ArrowtargetList = new List<GameObject>(GameObject.FindGameObjectsWithTag("GreenPointer"));
	}
	
	// Update is called once per frame
	void Update () {

        // A destroyed target compares equal to null in Unity, so the arrow keeps its last heading
        // until the counter moves on.
        if (ArrowtargetList[localCounter] != null)
        {
            arrowPointer.transform.LookAt(ArrowtargetList[localCounter].transform);
        }
    }

   
   void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag.Equals("GreenPointer"))
        {
            
            // The counter stops at the last index. With three targets it goes 0, 1, 2 and then
            // stays at 2.
            if (localCounter != ArrowtargetList.Count - 1)
            {
                localCounter++;
                print("cllidername   :" + coll.name);
                print("local counter      " + localCounter);
                Destroy(coll.gameObject);
            }
            Destroy(coll.gameObject);
            print("Player pass through one point");
        }
    }
}
