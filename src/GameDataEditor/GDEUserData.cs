/*
 * A field-only player record: money, current car, scene and level, and a daytime flag.
 */
namespace GameDataEditor
{
    public class GDEUserData
    {
        public int money;
        public string nowcar;
        public string nowScene;
        public int nowlevel;
        public bool isDayTime;
    }
}
