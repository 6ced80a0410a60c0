/*
 * Creates field objects as children of this transform and removes them, so the child list is the
 * set of live objects.
 */
using UnityEngine;

public class Game_ObjectBorn : MonoBehaviour
{
    /// <summary>
    /// Loads the prefab on each call; OBorn sets the sprite and position before the object is
    /// returned.
    /// </summary>
    public GameObject ObjectBorn(int id, int num, float x, float y, int die = 0) {
        GameObject ob = Resources.Load("Prefabs/Object") as GameObject;
        GameObject GameOB = Instantiate(ob);
        GameOB.transform.parent = transform;
        GameOB.GetComponent<Game_ObjectCtrl>().OBorn(id, num, x, y, die);

        return GameOB;
    }

    /// <summary>
    /// Destroy is deferred, so childCount stays fixed while this loop runs.
    /// </summary>
    public void DestroyObjects() {
        for (int i = 0; i < transform.childCount; i++) {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Objects numbered 46 get a 64-frame blinking countdown and lose their collider, so the
    /// player's probes stop hitting them.
    /// </summary>
    public void DieBossObjects() {
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild(i).gameObject.GetComponent<Game_ObjectCtrl>().GetNum() == 46) {
                transform.GetChild(i).gameObject.GetComponent<Game_ObjectCtrl>().SetDie(64);
                transform.GetChild(i).gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
}
