/*
 * Hides the assigned FinishLine object whenever any collider enters this trigger.
 */
using UnityEngine;

public class FinishLineCollect : MonoBehaviour {

    public GameObject FinishLine;

    void OnTriggerEnter (Collider other)
    {
        FinishLine.SetActive(false);
    }
}
