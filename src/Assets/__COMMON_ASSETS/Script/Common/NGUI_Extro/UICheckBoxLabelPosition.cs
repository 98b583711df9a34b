/*
 * Empty component; it exists only to add an NGUI Interaction menu entry.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/CheckBox LabelPosition")]
public class UICheckBoxLabelPosition : MonoBehaviour
{
}
