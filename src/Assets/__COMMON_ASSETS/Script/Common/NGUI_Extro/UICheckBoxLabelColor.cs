/*
 * Empty component that only adds an NGUI Interaction menu entry.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/CheckBox LabelColor")]
public class UICheckBoxLabelColor : MonoBehaviour
{

}
