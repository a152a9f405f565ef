/*
 * Five collect outcomes: success, partial success, and three error or failure kinds.
 */
namespace Shop
{
    public enum CollectResultType
    {
        ERROR_GENERIC,
        SUCCESS,
        PARTIAL_SUCCESS,
        FAILURE_STOCKS_ARE_FULL,
        ERROR_NOTHING_TO_COLLECT
    }
}
