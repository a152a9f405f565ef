// Stand-in for the NGUI kit: UIWidgetContainer, the base of the controls.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}
