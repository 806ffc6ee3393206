/*
 * A field-only item record: its key and whether it is currently selected.
 */
namespace GameDataEditor
{
    public class GDEItemData
    {
        public string Key;
        public bool isSelected;
    }
}
