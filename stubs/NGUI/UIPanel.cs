// Stand-in for NGUI's UIPanel: marks the root of a group of widgets (a menu or popup); nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
