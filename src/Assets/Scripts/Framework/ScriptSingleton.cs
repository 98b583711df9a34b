using System;

// MonoBehaviour 가 아닌 클래스의 싱글톤. 생성자가 private 이어도 만든다.
public class ScriptSingleton<T> where T : class
{
    static T _instant = null;

    public static T Instant
    {
        get
        {
            if (_instant == null)
                _instant = (T)Activator.CreateInstance(typeof(T), true);
            return _instant;
        }
    }

    public static bool Verify()
    {
        return (_instant != null);
    }
}
