/*
 * Holds a target object and a function name, and defines no behavior itself.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Checkbox Message")]
public class UICheckBoxMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
}
