/*
 * Highlight styles for in-app products. NONE is its only member.
 */
namespace Shop
{
    public enum IAPHighlightType
    {
        NONE,
    }
}
