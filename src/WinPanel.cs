/*
 * Component with no members; attaching it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinPanel : MonoBehaviour {
}
