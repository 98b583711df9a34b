using UnityEngine;

// 준비(로드)가 끝나면 Ready() 를 부르는 MonoBehaviour.
public class AsyncMonoBehaviour : MonoBehaviour
{
    public bool IsReady { get; private set; }

    protected void Ready()
    {
        IsReady = true;
    }
}
