// 안드로이드 뒤로 가기 키를 받는 쪽. AndroidKey 에 Register 하면 최근 등록 순으로 불리고, true 를 돌려주면 처리한 것.
public interface AndroidKeyReceiver
{
    bool PushedAndroidBackButton();
}
