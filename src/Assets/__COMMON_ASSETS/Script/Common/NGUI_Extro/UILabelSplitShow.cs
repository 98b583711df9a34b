/*
 * Types text into the label one character per interval and fires OnFinished once the text runs
 * out. SetText clears the label and starts again, while SetTextAppend adds newlines and types
 * after the existing text. AllShow ends early by appending the rest at once. Each start first
 * stops this component's running coroutines, so only one typing run is active.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UILabel SplitShow.
/// "1100100010"
/// </summary>
/// 
[RequireComponent(typeof(UILabel))]
public class UILabelSplitShow : MonoBehaviour
{
    public delegate void Finished();
    public event Finished OnFinished;

    UILabel splitLabel;
    public float interval = 0.06f;
    string splitText = string.Empty;

    bool IEnumSwitch = true;

    void Awake()
    {
        // Get UILabel
        splitLabel = GetComponent<UILabel>();
    }

    IEnumerator ShowSplitText(float time)
    {
        // After AllShow clears the switch, the loop ends as soon as the wait returns, so no extra
        // character is added.
        while (IEnumSwitch)
        {
            if (splitText.Length > 0)
            {
                // 한글자 씩 출력.
                splitLabel.text += splitText[0];
                splitText = splitText.Remove(0, 1);
            }
            else if (splitText.Length == 0)
            {
                if (OnFinished != null)
                    OnFinished();
                IEnumSwitch = false;
                break;
            }
            yield return new WaitForSeconds(time);
        };
    }

    /// <summary>
    /// reset
    /// </summary>
    public void SetTextReset()
    {
        splitLabel.text = string.Empty;
    }

    /// <summary>
    /// reset & Set Text
    /// </summary>
    /// <param name="text"></param>
    public void SetText(string text)
    {
        StopAllCoroutines();
        IEnumSwitch = true;
        splitLabel.text = string.Empty;
        splitText = text;
        StartCoroutine(ShowSplitText(interval));
    }

    // 기존 text append
    public void SetTextAppend(string text)
    {
        SetTextAppend(text, 0);
    }

    // 기존 text append
    public void SetTextAppend(string text, int CrCount)
    {
        // 개행처리
        for (int i = 0; i < CrCount; i++)
        {
            splitLabel.text += "\n";
        }
        
        // interval 마다 실행.
        StopAllCoroutines();
        IEnumSwitch = true;
        splitText = text;
        StartCoroutine(ShowSplitText(interval));
    }

    public void AllShow()
    {
        // Acts only while typing is still on, so OnFinished is not fired a second time after the
        // coroutine has already finished.
        if (IEnumSwitch)
        {
            IEnumSwitch = false;
            splitLabel.text += splitText;
            if (OnFinished != null)
                OnFinished();
        }
    }
}
