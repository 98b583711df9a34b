using UnityEngine;

// 씬에 하나만 두는 MonoBehaviour 싱글톤.
// Instant: 씬에 이미 있으면 그것을, 없으면 T 이름의 GameObject 를 만들어 AddComponent<T>() 한다 (씬이 바뀌어도 남는다).
// 파괴된 인스턴스는 UnityEngine.Object 의 == null 로 사라진 것으로 보고 다음 Instant 에서 다시 찾는다.
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instant = null;

    public static T Instant
    {
        get
        {
            if (_instant == null)
            {
                _instant = FindObjectOfType(typeof(T)) as T;
                if (_instant == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    _instant = obj.AddComponent<T>();
                }
            }
            return _instant;
        }
    }

    public static bool Verify()
    {
        if (_instant == null)
            _instant = FindObjectOfType(typeof(T)) as T;

        return (_instant != null);
    }

    public bool IsReady { get; private set; }

    protected void Ready()
    {
        IsReady = true;
    }

    protected void HideInHierarchy()
    {
        gameObject.hideFlags = HideFlags.HideInHierarchy;
    }

    // 파괴될 때(OnDestroy) 불러 정적 인스턴스를 놓는다.
    protected void Destroy()
    {
        if (_instant == this)
            _instant = null;
    }
}

namespace LordeTec
{
    // LordeTec.MonoSingleton<T> 는 전역 MonoSingleton<T> 와 같은 인스턴스를 쓴다 (정적 필드는 닫힌 기반 형식마다 하나).
    public class MonoSingleton<T> : global::MonoSingleton<T> where T : MonoBehaviour
    {
    }
}
