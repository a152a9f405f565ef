// Stand-in for the NGUI kit: UIDragScrollView marks a widget whose drag scrolls its view; no
// touch drag happens here.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
