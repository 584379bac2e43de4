/*
 * Item list row layouts: regular or weighted items, in normal, large or tagged rows, plus a
 * footer.
 */
namespace com.mivalin.android.core
{
    public enum RowTypes
    {
        REGULAR_ITEM,
        WEIGHTED_ITEM,
        LARGE_ROW_REGULAR_ITEM,
        LARGE_ROW_WEIGHTED_ITEM,
        LARGE_REGULAR_ITEM_WITH_TAGS,
        LARGE_WEIGHTED_ITEM_WITH_TAGS,
        FOOTER_VIEW
    }
}
