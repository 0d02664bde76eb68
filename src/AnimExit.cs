/*
 * Deactivates its own GameObject whenever something calls OnAnimEnd.
 */
using UnityEngine;

public class AnimExit : MonoBehaviour {

    public void OnAnimEnd()
    {
        gameObject.SetActive(false);
    }

}
