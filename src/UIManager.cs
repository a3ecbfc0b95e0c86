/*
 * Holds references to the gameplay panels and one static flag; it has no methods.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static bool isPlayerDieOnce;

    public GameObject storePanel;
    public GameObject levelClearPanel;
    public GameObject gameOverPanel;
    public GameObject BtnsPanel;
}
