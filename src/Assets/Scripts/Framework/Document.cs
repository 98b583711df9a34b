namespace LordeTec
{
    // 게임 표(DocumentTable)를 가진 싱글톤. Initialize 에서 표를 읽는다.
    public class Document : MonoSingleton<Document>
    {
        public DocumentTable Table { get; private set; }

        public void Initialize()
        {
            Table = AssetObject.InsertComponent<DocumentTable>(gameObject);
            AssetObject.DontDestroyOnLoad(gameObject);
        }
    }
}
