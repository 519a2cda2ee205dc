/*
 * Moves this object to Target's world position every frame while Target is set.
 */
using UnityEngine;

//Targetの位置にUIを合わせる
public class TrackingUI : MonoBehaviour
{
    public GameObject Target;

    void Update()
    {
        if (Target != null)
        {
            transform.position = Target.transform.position;
        }
    }
}
