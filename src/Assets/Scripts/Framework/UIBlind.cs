using UnityEngine;

// 화면 가림막. FadeOut(time): time 초 동안 가림막을 불투명하게 덮고, 다 덮인 다음 프레임(씬이 바뀐 뒤)에 걷는다.
public class UIBlind : MonoBehaviour
{
    float fadeTime = 0f;
    float elapsed = 0f;
    bool fading = false;

    public void FadeOut(float time)
    {
        gameObject.SetActive(true);
        fadeTime = time;
        elapsed = 0f;
        fading = true;
        SetAlpha(0f);
    }

    void Update()
    {
        if (!fading)
        {
            SetAlpha(0f);
            return;
        }

        elapsed += Time.deltaTime;
        SetAlpha(fadeTime > 0f ? Mathf.Clamp01(elapsed / fadeTime) : 1f);
        if (elapsed >= fadeTime)
            fading = false;
    }

    void SetAlpha(float alpha)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
            widget.alpha = alpha;
    }
}
