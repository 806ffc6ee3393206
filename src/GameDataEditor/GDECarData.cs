/*
 * A field-only car record holding unlock state, prices, speed and handling values, current and
 * maximum level, current paint and wheel, and lists of items. It enforces nothing, so any link
 * between these fields is kept by the code that fills them.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    public class GDECarData
    {
        public string Key;
        public string toshow;
        public bool isunlcok;
        public int money;
        public float buycarneedrealmoney;
        public int upDateMoney;
        public float speed;
        public float speedAdd;
        public float handl;
        public float handlAdd;
        public int nowLevel;
        public int maxLevel;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public List<GDEItemData> borad_list;
        public string fullUpdatekey;
        public string buycarkeykey;
    }
}
