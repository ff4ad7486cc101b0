/*
 * Finishes the level once: the first Player contact calls PassLevel and destroys this trigger.
 */
using UnityEngine;

public class PassLevelTrigger : MonoBehaviour {
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameControl.Instance.PassLevel();
            Destroy(this.gameObject);
        }
    }
}
