// Stand-in for NGUI's UICamera: the component that turns touches into UI messages. No input
// comes in here (a host sends OnClick/OnPress itself), so only its enabled flag is used.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}
