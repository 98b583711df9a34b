using UnityEngine;

/// <summary>
/// 선택 상태의 변화를 등록된 델리게이트로 전달함.
/// </summary>
public class UIInputEx : MonoBehaviour
{    
    public delegate void OnSelected(bool isSelected);
    /// <summary>
    /// Only one listener is kept. SetDelegate replaces it, and passing null clears it.
    /// </summary>
    OnSelected function;

    //등록할 델리게이트 함수
    public void SetDelegate(OnSelected function)
    {
        this.function = function;
    }

    void OnSelect(bool isSelected)
    {
        if (function != null)
            function(isSelected);
    }
}
