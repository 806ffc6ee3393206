/*
 * A field-only scene record: key, preview and texture names, coin and usd prices, unlock flag, pay
 * key, info text, an itemSkin number and a light value.
 */
namespace GameDataEditor
{
    public class GDESceneDataData
    {
        public string Key;
        public string viewImage;
        public int money;
        public float usd;
        public string sceneShowName;
        public bool isunlcok;
        public string paykey;
        public string info;
        public int itemSkin;
        public string roadTexture;
        public string cliffTexture;
        public string twoTexture;
        public string groundTexture;
        public string bottomTexture;
        public float light;
    }
}
