// Stand-in for the Naver Cafe GLink SDK: the community widget and article posting are not available, calls do nothing.
public class GLink
{
	static GLink instance;

	public static GLink sharedInstance()
	{
		if (instance == null) instance = new GLink();
		return instance;
	}

	public void setShowWidgetWhenUnloadSDK(bool show) { }
	public void setUseWidgetVideoRecord(bool use) { }
	public void startWidget() { }
	public void stopWidget() { }
	public void executeHome() { }
	public void executeNotice() { }
	public void executeArticlePostWithVideo(int menuId, string subject, string content, string filePath) { }
}
