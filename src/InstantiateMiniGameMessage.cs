/*
 * Picks the icon for a mini-game message when the message object starts. It reads
 * GM.gm.mgm.miniGameNumber once in Start and turns on exactly one of the six icons, turning the
 * rest off. The icon reflects the mini-game active when the message appears; later changes to the
 * number do not update it.
 */
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InstantiateMiniGameMessage : MonoBehaviour
{
    public GameObject iconLock;
    public GameObject iconSpell;
    public GameObject iconDexterity;
    public GameObject iconPuzzle;
    public GameObject iconJump;
    public GameObject iconDodge;

    // Use this for initialization
    void Start()
    {
        // Every case sets all six icons explicitly, so the result does not depend on which icons
        // are active in the prefab.
        switch (GM.gm.mgm.miniGameNumber)
        {
            case "1":
                iconLock.SetActive(true);
                iconSpell.SetActive(false);
                iconDexterity.SetActive(false);
                iconPuzzle.SetActive(false);
                iconJump.SetActive(false);
                iconDodge.SetActive(false);
                break;
            case "2":
                iconLock.SetActive(false);
                iconSpell.SetActive(true);
                iconDexterity.SetActive(false);
                iconPuzzle.SetActive(false);
                iconJump.SetActive(false);
                iconDodge.SetActive(false);
                break;
            case "3":
                iconLock.SetActive(false);
                iconSpell.SetActive(false);
                iconDexterity.SetActive(true);
                iconPuzzle.SetActive(false);
                iconJump.SetActive(false);
                iconDodge.SetActive(false);
                break;
            case "4":
                iconLock.SetActive(false);
                iconSpell.SetActive(false);
                iconDexterity.SetActive(false);
                iconPuzzle.SetActive(true);
                iconJump.SetActive(false);
                iconDodge.SetActive(false);
                break;
            case "5":
                iconLock.SetActive(false);
                iconSpell.SetActive(false);
                iconDexterity.SetActive(false);
                iconPuzzle.SetActive(false);
                iconJump.SetActive(true);
                iconDodge.SetActive(false);
                break;
            case "6":
                iconLock.SetActive(false);
                iconSpell.SetActive(false);
                iconDexterity.SetActive(false);
                iconPuzzle.SetActive(false);
                iconJump.SetActive(false);
                iconDodge.SetActive(true);
                break;
            // An unknown or empty number shows the lock icon, the same as "1".
            default:
                iconLock.SetActive(true);
                iconSpell.SetActive(false);
                iconDexterity.SetActive(false);
                iconPuzzle.SetActive(false);
                iconJump.SetActive(false);
                iconDodge.SetActive(false);
                break;
        }
    }
}
