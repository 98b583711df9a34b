/*
 * Moves the object to an inspector-chosen local position for the device's current aspect-ratio
 * type. Positions are authored as parallel key and value lists, and the serialization callbacks
 * turn them into a dictionary. Start looks up ScreenDevice.RatioType in that dictionary, and when
 * there is no match the authored position stays.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Position 是根據 16:9 設定的
/// </summary>
public class RatioPosition : MonoBehaviour, ISerializationCallbackReceiver
{
    [Tooltip("Base Ratio 16:9")]
    public List<ScreenDevice.RatioTypes> _keys = new List<ScreenDevice.RatioTypes>();
    [Header("Position")]
    public List<Vector3> _values = new List<Vector3>();
    private Dictionary<ScreenDevice.RatioTypes, Vector3> rescaleDict = new Dictionary<ScreenDevice.RatioTypes, Vector3>();

    void Start()
    {
        ScreenDevice.RatioTypes type = ScreenDevice.RatioType;

        // 根據當前機型去設定 PositionRescale
        foreach (KeyValuePair<ScreenDevice.RatioTypes, Vector3> kvp in rescaleDict)
        {
            if (kvp.Key == type)
            {
                // 設定座標
                transform.localPosition = kvp.Value;
                break;
            }
        }
    }

    #region ISerializationCallbackReceiver
    public void OnBeforeSerialize()
    {
        // The write-back runs only when the dictionary matches the list length; with keys [A, A],
        // deserialization keeps one entry, so 1 ≠ 2 leaves the lists untouched.
        if (rescaleDict.Count == 0 || rescaleDict.Count != _keys.Count)
            return;

        _keys.Clear();
        _values.Clear();

        // Copy your rescaleDict dictionary to the serialized lists
        foreach (KeyValuePair<ScreenDevice.RatioTypes, Vector3> kvp in rescaleDict)
        {
            _keys.Add(kvp.Key);
            _values.Add(kvp.Value);
        }
    }


    public void OnAfterDeserialize()
    {
        // Mismatched list lengths leave this dictionary empty, so Start changes nothing.
        rescaleDict = new Dictionary<ScreenDevice.RatioTypes, Vector3>();

        // key 和 value 的數量 要相同
        if (_keys.Count != _values.Count)
            return;

        // Add items to your rescaleDict dictionary from the serialized lists
        for (int i = 0; i < _keys.Count; i++)
        {
            // A repeated key keeps its first value.
            if (!rescaleDict.ContainsKey(_keys[i]))
                rescaleDict.Add(_keys[i], _values[i]);
        }
    }
    #endregion
}
